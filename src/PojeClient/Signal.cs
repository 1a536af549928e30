/*
 * Holds one static flag, FormClosed, that any code in the program can read or set.
 */
namespace PojeClient
{
	class Signal
	{
		public static bool FormClosed;
	}
}

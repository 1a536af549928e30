/*
 * Holds the outcome of simulating one move: whether anything vanished, accumulated gain, chain
 * length, JamVanishCount, the move itself and the board after it.
 */
using System;

namespace PojeClient
{
    //先のリザルト
	class AITool_Result
	{
		public bool IsVanish;
		public int Gain;
		public int Chain;
		public int JamVanishCount;
		public Action Action;
		public Board NextBoard;
		public AITool_Result(bool isVanish, int gain, int chain, int jamVanishCount, Action a, Board b)
		{
			IsVanish = isVanish;
			Gain = gain;
			Chain = chain;
			JamVanishCount = jamVanishCount;
			Action = a;
			NextBoard = b;
		}
	}
}

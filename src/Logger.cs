using System;

namespace PojeClient
{
    class Logger
    {
        public static void log(string message)
        {
            Console.WriteLine(message);
        }

        public static void netlog(string message)
        {
        }

        public static void ailog(string message)
        {
        }
    }
}

// The engine's part: starts the game and feeds it commands from standard input (see README).
using System;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
        }
    }
}

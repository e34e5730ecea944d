// Stands in for the display unit on this machine: `dotnet DisplayUnit.dll <file>` serves the file's batches
// on 127.0.0.1:3010 until its standard input ends.
using System;

namespace DisplayUnit
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (DisplayUnitServer.Start(args[0]))
            {
                Console.WriteLine($"Display unit: serving {args[0]} on 127.0.0.1:{DisplayUnitServer.Port}");
                while (Console.ReadLine() != null)
                {
                }
            }
        }
    }
}

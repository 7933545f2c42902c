/*
 * Starts the host: reads commands from standard input, one a line, until the input ends.
 */
using System;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            var host = new Host(Console.Out);
            string line;
            while (!host.Quit && (line = Console.ReadLine()) != null)
                host.Execute(line);
        }
    }
}

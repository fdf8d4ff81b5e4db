// The host program: it plays Unity's part for the game. Arguments: "endless" for the endless mode,
// "--seed N" to seed Random. Commands are read one a line until "quit" or the end of input.
using System;

namespace Player
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int seedAt = Array.IndexOf(args, "--seed");
            int? seed = seedAt >= 0 && seedAt + 1 < args.Length ? int.Parse(args[seedAt + 1]) : (int?)null;
            Console.WriteLine("commands: tap, wait SECONDS, option, close, next, prev, retry, home, goon, look, quit");
            Session session = new Session(Console.Out, Array.IndexOf(args, "endless") >= 0, seed);
            string line;
            do
            {
                line = Console.ReadLine();
            }
            while (session.Execute(line ?? "quit"));
        }
    }
}

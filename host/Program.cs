// Starts the game: builds the scene named on the command line (default Menu), then reads
// commands, one a line, from standard input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Commands.Start(args.Length > 0 ? args[0] : "Menu");
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Run(line);
    }
}

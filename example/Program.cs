// Plays the game from typed or piped lines: dotnet run --project example [-- debug] < example/play.txt
using System;
using System.Linq;

public static class Program
{
    public static void Main(string[] args)
    {
        var game = new ExampleGame(args.Contains("debug"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            game.Run(line);
        }
    }
}

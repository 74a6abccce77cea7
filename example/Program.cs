using System;
using System.Globalization;

/// <summary>
/// Starts the game: `dotnet run --project example [--prefs FILE] [--seed N]`, then one command a line
/// on standard input until it ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = "prefs.txt";
        int seed = 0;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--seed") seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
        }
        var host = new Host(prefs, seed, Console.Out);
        string line;
        while (!UnityEngine.PlayerLoop.quit && (line = Console.ReadLine()) != null) host.Run(line);
    }
}

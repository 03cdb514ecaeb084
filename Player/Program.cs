// The start: builds the Loading scene, runs frames until it has moved on to Home, then runs the commands given as
// arguments and after them those read from standard input, one per line (see README).
using System;
using System.Collections.Generic;

public static class Program
{
    public static int Main(string[] args)
    {
        var player = new GamePlayer(Console.Out);
        player.Start();
        foreach (string command in GamePlayer.SplitCommands(string.Join(" ", args)))
        {
            if (!player.Run(command))
            {
                return 0;
            }
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!player.Run(line))
            {
                return 0;
            }
        }
        player.Run("quit");
        return 0;
    }
}

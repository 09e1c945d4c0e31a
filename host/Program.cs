using System;
using UnityEngine;

// The engine's part: starts the game, then plays the commands read from standard input (one a line, # starts a
// comment) and prints what each shows. At the end of the input, or on quit, the game quits as Application.Quit does.
public static class Program
{
    public static void Main()
    {
        Scenes.Boot();
        var commands = new Commands();
        string line;
        while (!commands.HasQuit && (line = Console.ReadLine()) != null)
        {
            line = line.Split('#')[0].Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            Console.Write(commands.Run(line));
            Console.Out.Flush();
        }
        if (!commands.HasQuit) commands.Run("quit");
    }
}

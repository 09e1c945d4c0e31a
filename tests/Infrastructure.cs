using System;
using System.IO;
using System.Linq;
using Xunit;

// The engine stand-in is one global state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // A fresh engine and an empty save folder (or the given one, to start the game again on the same saves), then
    // the game started as the program starts it; the Commands drive it as the player's input does.
    public static Commands Boot(string saveFolder = null)
    {
        if (saveFolder == null)
        {
            if (made != null) Directory.Delete(made, true);
            saveFolder = made = Directory.CreateTempSubdirectory("game-test-").FullName;
        }
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", saveFolder);
        Scenes.Boot();
        return new Commands();
    }

    static string made;

    // Plays on until done, for at most the given seconds of game time, or of real time for an answer that comes
    // from outside the engine.
    public static bool Until(Commands game, Func<bool> done, float seconds, bool realTime = false)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        for (float t = 0; !done(); t += 0.5f)
        {
            if (realTime ? DateTime.UtcNow > end : t >= seconds) return false;
            game.Run(realTime ? "frames 1" : "wait 0.5");
            if (realTime) System.Threading.Thread.Sleep(10);
        }
        return true;
    }

    // The names of the buttons that "show" lists as clickable.
    public static string[] Buttons(string screen) =>
        screen.Split('\n').First(l => l.StartsWith("buttons:")).Substring(8).Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);

    public static string SaveFolder => Environment.GetEnvironmentVariable("GAME_DATA_PATH");
}

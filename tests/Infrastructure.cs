using System;
using System.IO;
using Xunit;

// The engine stand-in is one global state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // A fresh engine and an empty save folder (or the given one, to start the game again on the same saves), then
    // the game started as the program starts it; the Commands drive it as the player's input does.
    public static Commands Boot(string saveFolder = null)
    {
        saveFolder ??= Directory.CreateTempSubdirectory("never-stop-test-").FullName;
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", saveFolder);
        Scenes.Boot();
        return new Commands();
    }

    public static string SaveFolder => Environment.GetEnvironmentVariable("GAME_DATA_PATH");
}

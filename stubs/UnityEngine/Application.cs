// Stand-in for the Unity engine (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// persistentDataPath comes from the environment variable GAME_DATA_PATH (default: ./save), created on access.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string version = "1.0";
        public static int targetFrameRate = -1;

        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }
}

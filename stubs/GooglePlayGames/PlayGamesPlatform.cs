// Stand-in for the Google Play Games plugin (GooglePlayGames): not the plugin, plain types so the scripts run here; sign-in itself is the engine stand-in's Social.
using UnityEngine;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        static bool debugLogEnabled;

        static PlayGamesPlatform()
        {
            EngineHost.Resetting += () => debugLogEnabled = false;
        }

        public static bool DebugLogEnabled
        {
            get { return debugLogEnabled; }
            set { debugLogEnabled = value; Debug.Log("PlayGames: DebugLogEnabled = " + value); }
        }

        public static void Activate()
        {
            Debug.Log("PlayGames: Activate");
        }
    }

    public class TokenClient
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
    }

    public class PlayerStats
    {
    }

    public enum CommonStatusCodes
    {
        Success
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

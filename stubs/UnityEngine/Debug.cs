// Stand-in for the Unity engine (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// Every line goes to standard error and to EngineHost.LogLines.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Write(Text(message));
        public static void LogWarning(object message) => Write("Warning: " + Text(message));
        public static void LogError(object message) => Write("Error: " + Text(message));
        public static void LogException(Exception e) => Write("Exception: " + e);

        static string Text(object o) => o == null ? "Null" : o.ToString();

        static void Write(string line)
        {
            EngineHost.LogLines.Add(line);
            Console.Error.WriteLine(line);
        }
    }
}

// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine): not the engine, a plain replacement so the game's
// scripts run here. Labels drawn in OnGUI are kept for the frame so the host can print them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUILayout
    {
        public static List<string> Labels = new List<string>();

        static GUILayout() { EngineHost.Resetting += Labels.Clear; }

        public static void BeginArea(Rect area) { }
        public static void Label(string text) { Labels.Add(text); }
        public static void EndArea() { }

        internal static void BeginFrame() { Labels.Clear(); }
    }
}

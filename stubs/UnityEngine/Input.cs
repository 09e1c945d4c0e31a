// Stand-in for the Unity engine's input (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// Keys and the mouse are fed by the host: a press or release it makes shows from the next frame on.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly List<(KeyCode key, bool down)> pending = new List<(KeyCode, bool)>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), downs = new HashSet<KeyCode>(), ups = new HashSet<KeyCode>();

        static Input()
        {
            EngineHost.Resetting += () => { pending.Clear(); held.Clear(); downs.Clear(); ups.Clear(); mousePosition = Vector3.zero; };
        }

        public static Vector3 mousePosition { get; private set; }

        public static void HostMouse(Vector3 p) { mousePosition = p; }
        public static void HostPress(KeyCode k) { pending.Add((k, true)); }
        public static void HostRelease(KeyCode k) { pending.Add((k, false)); }

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return downs.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return ups.Contains(k); }
        public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonUp(int b) { return GetKeyUp(KeyCode.Mouse0 + b); }

        // Takes the pending presses and releases in order; a release of a key pressed in this same frame waits for
        // the next one, so the key is held for at least one frame.
        internal static void BeginFrame()
        {
            downs.Clear();
            ups.Clear();
            int i = 0;
            for (; i < pending.Count; i++)
            {
                var (k, down) = pending[i];
                if (down) { if (held.Add(k)) downs.Add(k); }
                else if (downs.Contains(k)) break;
                else if (held.Remove(k)) ups.Add(k);
            }
            pending.RemoveRange(0, i);
        }

        internal static void EndFrame()
        {
            downs.Clear();
            ups.Clear();
        }
    }
}

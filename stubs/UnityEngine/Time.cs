// Stand-in for the Unity engine (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// A simulated clock: EngineHost.Frame advances it by EngineHost.FrameTime (scaled by timeScale).
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, real, fixedAcc;
        internal static bool inFixed;
        static float scale = 1f, fixedDelta = 0.02f;

        public static float time => (float)now;
        public static float deltaTime => inFixed ? fixedDelta : EngineHost.FrameTime * scale;
        public static float unscaledDeltaTime => EngineHost.FrameTime;
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount => EngineHost.frame;
        public static float timeScale { get => scale; set => scale = value < 0 ? 0 : value; }
        public static float fixedDeltaTime { get => fixedDelta; set => fixedDelta = value; }

        internal static void BeginFrame()
        {
            now += EngineHost.FrameTime * scale;
            real += EngineHost.FrameTime;
        }

        internal static void Reset()
        {
            now = real = fixedAcc = 0; inFixed = false; scale = 1f; fixedDelta = 0.02f;
        }
    }
}

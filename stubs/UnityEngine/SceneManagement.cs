// Stand-in for the Unity engine (UnityEngine.SceneManagement): not the engine, a plain replacement so the game's scripts run here.
// Scenes are builders the host registers with EngineHost.RegisterScene; a load happens at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene " + sceneName);
            EngineHost.RequestLoad(sceneName);
        }

        internal static void Clear() => sceneLoaded = null;

        internal static void Loaded(string name)
        {
            var h = sceneLoaded;
            if (h == null) return;
            foreach (Action<Scene, LoadSceneMode> d in h.GetInvocationList())
            {
                try { d(new Scene { name = name }, LoadSceneMode.Single); }
                catch (Exception e) { EngineHost.Report(e); }
            }
        }
    }
}

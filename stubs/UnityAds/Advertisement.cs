// Stand-in for Unity Ads (UnityEngine.Advertisements): not the SDK, a plain replacement where ads are ready once initialised and showing one logs it and answers Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        static Advertisement()
        {
            EngineHost.Resetting += () => initialized = false;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("UnityAds: Initialize " + gameId + (testMode ? " (test mode)" : ""));
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static void Show(ShowOptions options = null)
        {
            if (!initialized)
            {
                Debug.Log("UnityAds: not ready");
                options?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            Debug.Log("UnityAds: ad shown and watched");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

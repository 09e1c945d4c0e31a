// Stand-in for the Unity engine's Social API (UnityEngine): not the engine, a plain sign-in stand-in so the game's
// scripts run here. The local user signs in at once; scores and progress are kept and logged, and the two screens
// print what was reported.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: local user signed in");
                callback?.Invoke(true);
            }
        }

        public static LocalUser localUser { get; private set; } = new LocalUser();
        /// <summary>
        /// These lists exist only in this stub, not in Unity's Social; they are emptied on each
        /// reset.
        /// </summary>
        public static List<(string board, long score)> ReportedScores = new List<(string, long)>();
        public static List<(string id, double progress)> ReportedProgress = new List<(string, double)>();

        static Social()
        {
            EngineHost.Resetting += () => { localUser = new LocalUser(); ReportedScores.Clear(); ReportedProgress.Clear(); };
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!SignedIn(callback)) return;
            ReportedScores.Add((board, score));
            Debug.Log("Social.ReportScore " + board + " " + score);
            callback?.Invoke(true);
        }

        public static void ReportProgress(string id, double progress, Action<bool> callback)
        {
            if (!SignedIn(callback)) return;
            ReportedProgress.Add((id, progress));
            Debug.Log("Social.ReportProgress " + id + " " + progress);
            callback?.Invoke(true);
        }

        static bool SignedIn(Action<bool> callback)
        {
            if (localUser.authenticated) return true;
            Debug.Log("Social: not signed in, report dropped");
            callback?.Invoke(false);
            return false;
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social leaderboards: " + ReportedScores.Count + " scores reported");
            foreach (var s in ReportedScores) Debug.Log("  " + s.board + ": " + s.score);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social achievements: " + ReportedProgress.Count + " reported");
            foreach (var p in ReportedProgress) Debug.Log("  " + p.id + ": " + p.progress + "%");
        }
    }
}

// Stand-in for the Facebook SDK (Facebook.Unity) and Firebase Analytics (Firebase.Analytics): plain replacements that log what they are asked.
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static void Init()
        {
            Debug.Log("Facebook: FB.Init");
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Debug.Log("Firebase: SetAnalyticsCollectionEnabled(" + enabled + ")");
        }
    }
}

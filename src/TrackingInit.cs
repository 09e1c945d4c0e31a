/*
 * On Awake, initializes the Facebook SDK and enables Firebase analytics collection.
 */
using UnityEngine;

public class TrackingInit : GameObjectSingleton<TrackingInit> {

    void Awake()
    {
        Facebook.Unity.FB.Init();
        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
    }
}

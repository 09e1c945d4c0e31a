// Stand-in for the Chartboost SDK (ChartboostSDK.Chartboost, CBLocation): not the SDK, a plain replacement where a cached ad loads at once and showing it logs it and counts as watched.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        /// <summary>
        /// Default is the only location in this stub; the SDK's CBLocation offers many more
        /// predefined locations.
        /// </summary>
        public static readonly CBLocation Default = new CBLocation("Default");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        static readonly HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();

        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;

        static Chartboost()
        {
            EngineHost.Resetting += () =>
            {
                interstitials.Clear();
                rewardedVideos.Clear();
                didCompleteRewardedVideo = null;
                didClickRewardedVideo = null;
                didDismissRewardedVideo = null;
                didCloseRewardedVideo = null;
            };
        }

        /// <summary>
        /// Create only logs here, where the SDK sets itself up and starts fetching ads.
        /// </summary>
        public static void Create()
        {
            Debug.Log("Chartboost: Create");
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return interstitials.Contains(location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return rewardedVideos.Contains(location);
        }

        public static void cacheInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: interstitial cached at " + location);
            interstitials.Add(location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            Debug.Log("Chartboost: rewarded video cached at " + location);
            rewardedVideos.Add(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log(interstitials.Remove(location) ? "Chartboost: interstitial shown and watched at " + location : "Chartboost: no interstitial cached at " + location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!rewardedVideos.Remove(location))
            {
                Debug.Log("Chartboost: no rewarded video cached at " + location);
                return;
            }
            Debug.Log("Chartboost: rewarded video shown and watched at " + location);
            // The reward argument is always 0 in this stub, where the SDK passes the reward amount
            // set for the video.
            didCompleteRewardedVideo?.Invoke(location, 0);
            didDismissRewardedVideo?.Invoke(location);
            didCloseRewardedVideo?.Invoke(location);
        }
    }
}

/*
 * Base for ad platform assets stored as ScriptableObjects; each subclass wraps one ad SDK behind
 * the same preload, show and load-check members. Priority is writable so it can be changed at
 * runtime.
 */
using System;
using UnityEngine;

namespace SYMETRO.Ads.AdPlatforms
{
    public abstract class AbstractAdPlatform : ScriptableObject, IAdPlatform, IAdMethods
    {
        /// <summary>
        /// Zero by default, which leaves the platform out of AdController's random choice until
        /// raised.
        /// </summary>
        [SerializeField]
        private int priority = 0;

        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        public abstract string PlatformId { get; }
        public abstract bool IsInterestialLoaded { get; }
        public abstract bool BannersSupported { get; }

        public abstract void Initalize();
        public abstract bool SupportsInterestials { get; }
        public abstract void PreloadInterestial();
        public abstract void ShowInterestial();
        public abstract void ShowBanner();
        public abstract void DestroyBanner();

        public abstract void ShowRewardedAd(Action<bool> onShowedAd);
        public abstract bool IsRewardedAdLoaded { get; }
        public abstract void PreloadRewardedVideo();
        public abstract bool SupportsRewardedAds { get; }
    }
}

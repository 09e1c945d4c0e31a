/*
 * Routes the game's ad requests to a set of ad platform assets and picks one at random, weighted
 * by priority. Start keeps only the first controller found and marks it persistent. It then
 * initializes every platform and builds WeightedPlatforms, in which each platform appears Priority
 * times. The load checks and Show methods read that weighted list, while preloading and banner
 * removal go to every entry of adPlatforms. UpdateWeightedPlatforms must be called again after
 * priorities change, and DeactivateAds empties both lists so later calls find nothing to show.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using SYMETRO.Ads.AdPlatforms;

namespace SYMETRO.Ads
{
    public class AdController : MonoBehaviour, IAdMethods
    {
        private static AdController _instance;

        /// <summary>
        /// Finds the controller in the scene on first access and caches it for later calls.
        /// </summary>
        public static AdController Instance => _instance ?? (_instance = FindObjectOfType<AdController>());

        [SerializeField]
        [FormerlySerializedAs("orderedAdPlatforms")]
        private AbstractAdPlatform[] adPlatforms;

        /// <summary>
        /// Stays null until Start runs, so the load checks and Show methods need Start to have run
        /// first.
        /// </summary>
        private AbstractAdPlatform[] WeightedPlatforms { get; set; }

        public AbstractAdPlatform[] AvailablePlatforms => adPlatforms;

        public bool IsInterestialLoaded
        {
            get { return WeightedPlatforms.Any(p => p.SupportsInterestials && p.IsInterestialLoaded); }
        }

        public bool IsRewardedAdLoaded
        {
            get { return WeightedPlatforms.Any(p => p.SupportsRewardedAds && p.IsRewardedAdLoaded); }
        }

        public void PreloadInterestial()
        {
            foreach (var platform in adPlatforms)
            {
                platform.PreloadInterestial();
            }
        }

        public void ShowInterestial()
        {
            // Each entry gets its own random sort key, so duplicates act as extra tickets: with A
            // at priority 3 and B at 1, both loaded, A comes first about three times in four.
            var platformToShow =
                WeightedPlatforms
                    .OrderBy(p => UnityEngine.Random.Range(0, 1000))
                    .FirstOrDefault(p => p.SupportsInterestials && p.IsInterestialLoaded);

            // Unity's object-to-bool conversion is false for null, so when no platform qualifies
            // nothing is shown.
            if(platformToShow)
                platformToShow.ShowInterestial();
        }

        public void ShowBanner()
        {
            var platformToShow = WeightedPlatforms
                .OrderBy(p => UnityEngine.Random.Range(0, 1000))
                .FirstOrDefault(p => p.BannersSupported);

            if(platformToShow)
                platformToShow.ShowBanner();
        }

        public void DestroyBanner()
        {
            foreach (var platform in adPlatforms)
            {
                platform.DestroyBanner();
            }
        }

        public void ShowRewardedAd(Action<bool> onShowedAd)
        {
            var platformToShow = WeightedPlatforms
                .OrderBy(p => UnityEngine.Random.Range(0, 1000))
                .FirstOrDefault(p => p.SupportsRewardedAds && p.IsRewardedAdLoaded);

            // With no loaded platform, onShowedAd is never called, so callers get no result at all
            // in that case.
            if (!platformToShow)
                return;

            platformToShow.ShowRewardedAd(onShowedAd);
        }

        public void PreloadRewardedVideo()
        {
            foreach (var platform in adPlatforms)
            {
                platform.PreloadRewardedVideo();
            }
        }

        private void Start()
        {
            // A second controller destroys its own object so only the cached one survives scene
            // loads.
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(Instance.gameObject);

            foreach (var platform in adPlatforms)
            {
                platform.Initalize();
            }

            UpdateWeightedPlatforms();
        }

        public void UpdateWeightedPlatforms()
        {
            // Priority 0 leaves a platform out, and a negative Priority makes Enumerable.Repeat
            // throw; priorities A=2 and B=1 give [A, A, B].
            WeightedPlatforms = adPlatforms
                .SelectMany(o => Enumerable.Repeat(o, o.Priority))
                .ToArray();

            foreach (var WeightedPlatform in WeightedPlatforms)
            {
                Debug.Log(WeightedPlatform);
            }
        }

        public void DeactivateAds()
        {
            DestroyBanner();
            // Later rebuilds from this empty array also stay empty.
            adPlatforms = new AbstractAdPlatform[0];
            WeightedPlatforms = adPlatforms;
        }
    }
}

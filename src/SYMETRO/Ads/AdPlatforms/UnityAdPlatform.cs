using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace SYMETRO.Ads.AdPlatforms
{
    [CreateAssetMenu(fileName = "Unity Ads Settings", menuName = "AdPlatforms/UnityAds")]
    public class UnityAdPlatform : AbstractAdPlatform
    {
        public override string PlatformId => "unity";

        [SerializeField]
        private string gameIdAndroid;

        [SerializeField]
        private string gameIdIOS;

        [SerializeField]
        private bool testAds;

        public override bool IsInterestialLoaded => Advertisement.IsReady();
        public override bool BannersSupported => false;
        public override bool SupportsInterestials => true;
        public override bool IsRewardedAdLoaded => IsInterestialLoaded;
        public override bool SupportsRewardedAds => true;

        public override void Initalize()
        {
            string gameId = string.Empty;
            #if UNITY_IOS
            gameId = gameIdIOS;
            #else
            gameId = gameIdAndroid;
#endif
            Advertisement.Initialize(gameId, testAds);
        }

        public override void PreloadInterestial()
        {
        }

        public override void ShowInterestial()
        {
            Advertisement.Show();
        }

        public override void ShowBanner()
        {
        }

        public override void DestroyBanner()
        {
        }

        public override void ShowRewardedAd(Action<bool> onComplete)
        {
            ShowOptions options = new ShowOptions()
            {
                resultCallback = r => onComplete(r == ShowResult.Finished)
            };

            Advertisement.Show(options);
        }

        public override void PreloadRewardedVideo()
        {
            PreloadInterestial();
        }
    }
}

using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace SYMETRO.Ads.AdPlatforms
{
    [CreateAssetMenu(fileName = "AdMob Settings", menuName = "AdPlatforms/AdMob")]
    public class AdMobAdPlatform : AbstractAdPlatform
    {
        [SerializeField]
        private AdSize adSize = AdSize.SmartBanner;

        [SerializeField]
        private AdPosition bannerAdLocation = AdPosition.Bottom;

        [SerializeField]
        private string iosAdUnitId;

        [SerializeField]
        private string androidAdUnitId;

        [SerializeField]
        private string[] testDevices;

        [SerializeField]
        private string iosInterestialUnitId;

        [SerializeField]
        private string androidInterestialUnitId;

        [SerializeField]
        private string iosRewardedAdUnitId;

        [SerializeField]
        private string androidRewardedAdUnitId;

        EventHandler<Reward> lastOnRewardCallback;
        EventHandler<EventArgs> lastOnClosedCallback;

        public override string PlatformId => "admob";

        private BannerView bannerView;
        private InterstitialAd interstitalAd;

        public override bool IsInterestialLoaded => interstitalAd.IsLoaded();
        public override bool BannersSupported => true;

        public override bool SupportsInterestials => true;

        public override void Initalize()
        {
        }

        public override void PreloadInterestial()
        {
            #if UNITY_IPHONE
            var adUnitId = iosInterestialUnitId;
            #else
            var adUnitId = androidInterestialUnitId;
#endif
            interstitalAd = new InterstitialAd(adUnitId);
            var request = createRequest();
            interstitalAd.LoadAd(request);
        }

        private AdRequest createRequest()
        {
            var adRequest = new AdRequest.Builder().Build();
            adRequest.TestDevices.AddRange(testDevices);
            return adRequest;
        }

        public override void ShowInterestial()
        {
            interstitalAd.Show();
        }

        public override void ShowBanner()
        {
            #if UNITY_IPHONE
            var adUnitId = iosAdUnitId;
            #else
            var adUnitId = androidAdUnitId;
#endif

            if (bannerView != null)
                return;

            bannerView = new BannerView(adUnitId, adSize, bannerAdLocation);
            var request = createRequest();
            bannerView.LoadAd(request);
            bannerView.Show();
        }

        public override void DestroyBanner()
        {
            if (bannerView == null)
                return;

            bannerView.Destroy();
            bannerView = null;
        }

        public override void ShowRewardedAd(Action<bool> onComplete)
        {
            RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
            if (lastOnRewardCallback != null)
            {
                rewardBasedVideo.OnAdRewarded -= lastOnRewardCallback;
                rewardBasedVideo.OnAdClosed -= lastOnClosedCallback;
            }

            // A video closed before its reward reports failure.
            var rewarded = false;
            EventHandler<Reward> onRewardCallback = (sender, reward) => { rewarded = true; onComplete(true); };
            EventHandler<EventArgs> onClosedCallback = (sender, args) => { if (!rewarded) onComplete(false); };

            rewardBasedVideo.OnAdRewarded += onRewardCallback;
            lastOnRewardCallback = onRewardCallback;
            rewardBasedVideo.OnAdClosed += onClosedCallback;
            lastOnClosedCallback = onClosedCallback;

            rewardBasedVideo.Show();
        }

        public override void PreloadRewardedVideo()
        {
            #if UNITY_IPHONE
            var adUnitId = iosRewardedAdUnitId;
            #else
            var adUnitId = androidRewardedAdUnitId;
#endif

            RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
            AdRequest request = createRequest();
            rewardBasedVideo.LoadAd(request, adUnitId);
        }

        public override bool IsRewardedAdLoaded => GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded();

        public override bool SupportsRewardedAds => true;
    }
}

/*
 * Adapts the Chartboost SDK to the platform base, using the default location for every cache,
 * check and show call. Banners are not supported, so both banner methods do nothing. For rewarded
 * videos, each ShowRewardedAd call first removes the four handlers left by the previous call, then
 * subscribes new ones and shows the video.
 */
using System;
using ChartboostSDK;
using UnityEngine;

namespace SYMETRO.Ads.AdPlatforms
{
    [CreateAssetMenu(fileName = "Chartboost Settings", menuName = "AdPlatforms/Chartboost")]
    public class ChartboostPlatform : AbstractAdPlatform
    {
        public override string PlatformId => "chartboost";

        /// <summary>
        /// Hold the handlers of the last ShowRewardedAd call so the next call can unsubscribe them
        /// from the static Chartboost events; without this, every earlier callback would stay
        /// subscribed and fire again.
        /// </summary>
        private System.Action<CBLocation> lastClickRewardCallback;
        private System.Action<CBLocation> lastCloseRewardCallback;
        private System.Action<CBLocation, int> lastCompleteRewardCallback;
        private System.Action<CBLocation> lastDismissRewardCallback;

        public override bool IsInterestialLoaded => Chartboost.hasInterstitial(location);
        public override bool BannersSupported => false;
        public override bool SupportsInterestials => true;
        public override bool IsRewardedAdLoaded => Chartboost.hasRewardedVideo(location);

        private CBLocation location => CBLocation.Default;

        public override bool SupportsRewardedAds => true;

        public override void Initalize()
        {
            // Called by AdController.Start before any preload or show through this asset.
            Chartboost.Create();
        }

        public override void PreloadInterestial()
        {
            Chartboost.cacheInterstitial(location);
        }

        public override void ShowInterestial()
        {
            Chartboost.showInterstitial(location);
        }
        
        public override void ShowBanner()
        {
        }

        public override void DestroyBanner()
        {
        }

        public override void ShowRewardedAd(Action<bool> onShowedAd)
        {
            // Checking one field is enough because all four are assigned together in each call.
            if (lastCompleteRewardCallback != null)
            {
                Chartboost.didCompleteRewardedVideo -= lastCompleteRewardCallback;
                Chartboost.didClickRewardedVideo -= lastClickRewardCallback;
                Chartboost.didDismissRewardedVideo -= lastDismissRewardCallback;
                Chartboost.didCloseRewardedVideo -= lastCloseRewardCallback;
            }

            // The first event of a show gives its one result; the events after it are ignored.
            var reported = false;
            // The reported flag is captured per call, so a completion followed by a close yields a
            // single true.
            Action<bool> report = result =>
            {
                if (reported) return;
                reported = true;
                onShowedAd(result);
            };

            System.Action<CBLocation, int> onCompleteCallback = (l, r) =>
            {
                report(true);
            };
            Chartboost.didCompleteRewardedVideo += onCompleteCallback;
            lastCompleteRewardCallback = onCompleteCallback;

            // A click counts as success like completion, and dismiss and close before either count
            // as failure.
            System.Action<CBLocation> onClickCallback = l => { report(true); };
            Chartboost.didClickRewardedVideo += onClickCallback;
            lastClickRewardCallback = onClickCallback;

            System.Action<CBLocation> onDismissCallback = l => { report(false); };
            Chartboost.didDismissRewardedVideo += onDismissCallback;
            lastDismissRewardCallback = onDismissCallback;

            System.Action<CBLocation> onCloseCallback = l => { report(false); };
            Chartboost.didCloseRewardedVideo += onCloseCallback;
            lastCloseRewardCallback = onCloseCallback;


            Chartboost.showRewardedVideo(location);
        }

        public override void PreloadRewardedVideo()
        {
            // Caches at the same default location that IsRewardedAdLoaded checks.
            Chartboost.cacheRewardedVideo(location);
        }
    }
}

using System;

namespace SYMETRO.Ads
{
    /// <summary>
    /// What AdController and every ad platform offer.
    /// </summary>
    public interface IAdMethods
    {
        bool IsInterestialLoaded { get; }
        bool IsRewardedAdLoaded { get; }

        void PreloadInterestial();
        void ShowInterestial();
        void ShowBanner();
        void DestroyBanner();
        void ShowRewardedAd(Action<bool> onShowedAd);
        void PreloadRewardedVideo();
    }
}

// Stand-in for the Google Mobile Ads SDK (AdMob, GoogleMobileAds.Api): not the SDK, a plain replacement where a requested ad loads at once and showing it logs it and counts as watched.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public List<string> TestDevices { get; } = new List<string>();

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        /// <summary>
        /// The size argument is ignored in this stub, while the Google Mobile Ads SDK sizes the
        /// banner by it.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob: banner " + adUnitId + " loaded");
        }

        public void Show()
        {
            Debug.Log("AdMob: banner " + adUnitId + " shown at " + position);
        }

        public void Destroy()
        {
            Debug.Log("AdMob: banner " + adUnitId + " destroyed");
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob: interstitial " + adUnitId + " loaded");
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log(loaded ? "AdMob: interstitial " + adUnitId + " shown and watched" : "AdMob: interstitial " + adUnitId + " not loaded");
            loaded = false;
        }
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        string adUnitId;
        bool loaded;

        static RewardBasedVideoAd()
        {
            EngineHost.Resetting += () => instance = null;
        }

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// This stub loads at once and never fails, unlike the SDK, which loads over the network
        /// and can fail.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            Debug.Log("AdMob: rewarded video " + adUnitId + " loaded");
            this.adUnitId = adUnitId;
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("AdMob: rewarded video not loaded");
                return;
            }
            Debug.Log("AdMob: rewarded video " + adUnitId + " shown and watched");
            loaded = false;
            // The reward and close events fire synchronously inside Show here, while the SDK
            // raises them later and gives the reward only after a full viewing.
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CustomNativeTemplateAd
    {
    }
}

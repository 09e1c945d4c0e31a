/*
 * Ad platform asset that shows the game's own pro upgrade popup and banner. Each initialize or
 * interstitial preload advances a counter kept in the encrypted save, cycling from 1 to
 * countsToUseProAd. The pro ad is used only on the calls where the counter reaches that value.
 * Rewarded ads are not supported, and their methods do nothing.
 */
using System;
using SYMETRO;
using SYMETRO.Ads;
using SYMETRO.Ads.AdPlatforms;
using SYMETRO.SaveX;
using UnityEngine;

[CreateAssetMenu(fileName = "Unity Ads Settings", menuName = "AdPlatforms/Never Stop Pro Ads")]
public class ProAdPlatform : AbstractAdPlatform
{
    private const string proAdCounterKey = "proAdCount";

    public int countsToUseProAd = 3;

    private bool useThisTime = false;

    public override string PlatformId
    {
        get { return "pro"; }
    }

    public override bool IsInterestialLoaded
    {
        get { return useThisTime; }
    }

    public override bool BannersSupported
    {
        get { return useThisTime; }
    }

    public override bool SupportsInterestials
    {
        get { return true; }
    }

    public override bool IsRewardedAdLoaded
    {
        get { return false; }
    }

    public override bool SupportsRewardedAds
    {
        get { return false; }
    }

    private int getProAdCounter()
    {
        return SaveFactory.CryptedSaveFile.GetInt(proAdCounterKey, 0);
    }

    private void increaseProAdCounter()
    {
        int newCount = this.getProAdCounter() + 1;
        // Wraps the counter. With countsToUseProAd at 3, a stored 0 becomes 1, then 2, then 3
        // (useThisTime true), and then 4 resets to 1. So every third call uses the pro ad.
        if (newCount > this.countsToUseProAd)
        {
            newCount = 1;
        }
        SaveFactory.CryptedSaveFile.SetInt(proAdCounterKey, newCount);
    }

    private void evaluateUsageThisTime()
    {
        Debug.Log("Pro Ad Counter: " + this.getProAdCounter());
        this.useThisTime = this.getProAdCounter() >= this.countsToUseProAd;
    }

    private ProBannerAd findProBannerAd()
    {
        return (FindObjectOfType(typeof(ProBannerAd)) as ProBannerAd);
    }

    public override void Initalize()
    {
        this.increaseProAdCounter();
        this.evaluateUsageThisTime();
        // Hides any pro banner present when the platform starts.
        this.DestroyBanner();
    }

    public override void PreloadInterestial()
    {
        this.increaseProAdCounter();
        this.evaluateUsageThisTime();
    }

    public override void ShowInterestial()
    {
        if (ProController.Instance != null)
        {
            // The 2 is passed to the overlay as its close button delay.
            ProController.Instance.showProPopup(2);
        }
    }

    public override void ShowBanner()
    {
        var ad = this.findProBannerAd();
        if (ad != null)
        {
            ad.show();
        }
    }

    public override void DestroyBanner()
    {
        var ad = this.findProBannerAd();
        if (ad != null)
        {
            ad.hide();
        }
    }

    public override void ShowRewardedAd(Action<bool> onShowedAd)
    {
    }

    public override void PreloadRewardedVideo()
    {
    }
}

/*
 * Checks the pro upgrade through the menu popup, a run's banner and pro ad, and direct calls on
 * the shop backend and the save files. Until a test sets TestApprovesPurchases the store refuses
 * payment, so a purchase leaves ProController locked and all four ad platforms in place. A paid
 * purchase empties the ad platforms and is read back after a restart on the same save folder,
 * which takes the Pro button off the menu.
 */
using System.Linq;
using SYMETRO.Ads;
using SYMETRO.SaveX;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Job 11, the pro upgrade, and the purchase check that stays closed without a paid purchase.
public class Pro
{
    [Fact]
    public void ThePopupShowsThePriceAndAnUnpaidPurchaseGivesTheButtonBack()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        game.Run("click Pro");
        game.Run("wait 1");
        // Label and price sit on consecutive indented lines as show lists them; the same text is
        // checked again after the refused purchase.
        var buy = "UpgradeLabel: " + Loca.Get("pro/upgrade_now") + "\n  Price: " + StoreStandIn.TestPrice + "\n";
        var screen = game.Run("show");
        Assert.Contains("Benefits: - " + Loca.Get("pro/benefits_1") + " / - " + Loca.Get("pro/benefits_2") + "\n  " + buy, screen);

        game.Run("click Upgrade");
        game.Run("frames 2");
        // A log line ending in the refusal shows the purchase reached the store and was turned
        // down.
        Assert.Contains(EngineHost.LogLines, l => l.EndsWith("not paid (stand-in store)"));
        screen = game.Run("show");
        Assert.Contains(buy, screen);
        Assert.Contains("Upgrade", Play.Buttons(screen));
        Assert.False(ProController.Instance.isPro());
        // Four platforms stay while not pro, matching the four distinct ids in the menu's weighted
        // list.
        Assert.Equal(4, AdController.Instance.AvailablePlatforms.Length);
    }

    [Fact]
    public void APaidPurchaseStopsTheAdsClosesThePopupPlaysTheRewardAndTakesTheMenuButtonForGood()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        // The run's ad turn is the pro platform's (every third); its banner, once drawn, stays up and opens the popup
        // with the game paused until Close.
        SaveFactory.CryptedSaveFile.SetInt("proAdCount", 2);
        // With proAdCount at 2 this run's ad is the third, the pro platform's turn; the seed keeps
        // the run's random choices the same on every play.
        game.Run("seed 1");
        game.Run("click Start");
        game.Run("frames 30");
        game.Run("click ProBanner");
        // The banner click pauses the game at once, before any frame passes.
        Assert.Equal(0f, Time.timeScale);
        game.Run("wait 1");
        var screen = game.Run("show");
        Assert.Contains("[ProUpgrade]", screen);
        Assert.Contains("[ProBannerAd]", screen);
        game.Run("click Close");
        Assert.Equal(1f, Time.timeScale);
        game.Run("wait 1");
        Assert.DoesNotContain("[ProUpgrade]", game.Run("show"));

        // The pro ad opens the popup in a run.
        AdController.Instance.AvailablePlatforms.Single(p => p.PlatformId == "pro").ShowInterestial();
        game.Run("wait 1");
        Assert.Contains("[ProUpgrade]", game.Run("show"));

        // From here the store approves, so the click unlocks pro within the same call, with no
        // frames waited.
        StoreStandIn.TestApprovesPurchases = true;
        game.Run("click Upgrade");
        Assert.True(ProController.Instance.isPro());
        Assert.Empty(AdController.Instance.AvailablePlatforms);
        // The purchase reward shows on the trail, whose maxTime becomes 10.
        var trail = Object.FindObjectOfType<SchweifProUpgrade>().GetComponent<PlayerTrail>();
        Assert.Equal(10, trail.maxTime);
        game.Run("wait 1");
        screen = game.Run("show");
        Assert.DoesNotContain("[ProUpgrade]", screen);
        Assert.DoesNotContain("[ProBannerAd]", screen);

        game.Run("quit");
        game = Play.Boot(Play.SaveFolder);
        game.Run("wait 2");
        Assert.True(ProController.Instance.isPro());
        screen = game.Run("show");
        Assert.Contains("[MainMenu]", screen);
        // After the restart the saved purchase alone removes the menu's Pro button and keeps the
        // ads off.
        Assert.DoesNotContain("Pro", Play.Buttons(screen));
        Assert.Empty(AdController.Instance.AvailablePlatforms);
    }

    [Fact]
    public void ProStaysLockedWithoutAPaidPurchase()
    {
        const string sku = MrRollerShopBackend.proUpgrade;
        var game = Play.Boot();
        game.Run("wait 2");
        var shop = MrRollerShopBackend.Instance;
        // Buying the pro SKU, a different SKU and restoring past buys all go through a store that
        // reports no payment, so none of them may unlock pro.
        shop.buyEntitlement(sku);
        shop.buyEntitlement(sku + ".other");
        shop.restoreBuys();
        game.Run("frames 2");
        // A save file edited by hand: the unlock value in clear, or another value under the encrypted name.
        SaveFactory.SaveFile.SetString(sku, CryptoDecorator.Sha1Hash(sku + "cryptii"));
        SaveFactory.CryptedSaveFile.SetString(CryptoDecorator.Sha1Hash(sku), "don't");
        SaveFactory.CryptedSaveFile.SetString(sku, "true");
        // None of the three hand edits makes isPro true in the running game.
        Assert.False(ProController.Instance.isPro());
        game.Run("quit");

        // The restart reads the edited saves from disk, and pro must stay locked there too, with
        // the Pro button and four ad platforms.
        game = Play.Boot(Play.SaveFolder);
        game.Run("wait 2");
        Assert.False(ProController.Instance.isPro());
        Assert.Contains("Pro", Play.Buttons(game.Run("show")));
        Assert.Equal(4, AdController.Instance.AvailablePlatforms.Length);
    }
}

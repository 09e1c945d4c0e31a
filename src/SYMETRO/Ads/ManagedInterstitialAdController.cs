/*
 * Counts played games in the save file and decides, on each ShowInterestial call, whether enough
 * games have passed to show an interstitial through AdController. The required gap starts at min
 * plus default games and shrinks linearly with total games played until it reaches the minimum.
 */
using UnityEngine;
using SYMETRO.SaveX;

namespace SYMETRO.Ads
{
    public class ManagedInterstitialAdController : MonoBehaviour
    {
        [SerializeField]
        private int defaultGamesBetweenInterAds = 10;

        [SerializeField]
        private int minGamesBetweenInterAds = 2;

        [SerializeField]
        private int startUpsUntilMinGamesBetweenInterAds = 20;

        public static ManagedInterstitialAdController FindInstance() {
            return FindObjectOfType<ManagedInterstitialAdController>();
        }

        private static int NumPlayedGames
        {
            get { return SaveFactory.SaveFile.GetInt("played_games", 0); }
        }

        private static int NumGamesSinceLastFullscreenAd
        {
            get { return SaveFactory.SaveFile.GetInt("games_since_last_int_ad", 0); }
        }

        private bool ShouldShowInterestialAd
        {
            get
            {
                //fast launch status: magic skew
                float fastLaunchFactor = 1 - ((float) NumPlayedGames/startUpsUntilMinGamesBetweenInterAds);

                return NumGamesSinceLastFullscreenAd >=
                       Mathf.Max(minGamesBetweenInterAds,
                           (minGamesBetweenInterAds + defaultGamesBetweenInterAds)*fastLaunchFactor);
            }
        }

        public void ShowInterestial()
        {
            if (ShouldShowInterestialAd && AdController.Instance.IsInterestialLoaded)
            {
                AdController.Instance.ShowInterestial();
                // The next line reads this reset value back, so the counter ends at 1 after a
                // shown ad.
                SaveFactory.SaveFile.SetInt("games_since_last_int_ad", 0);
            }

            // Both counters advance on every call, whether or not an ad was shown.
            SaveFactory.SaveFile.SetInt("games_since_last_int_ad", NumGamesSinceLastFullscreenAd + 1);
            SaveFactory.SaveFile.SetInt("played_games", NumPlayedGames + 1);
        }
    }
}

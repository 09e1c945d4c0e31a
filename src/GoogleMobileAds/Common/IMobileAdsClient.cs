namespace GoogleMobileAds.Common
{
    // Resembles GADMobileAds.
    public interface IMobileAdsClient
    {
        // Initializes the Google Mobile Ads SDK.
        void Initialize(string appId);

        // Sets the volume for Google Mobile Ads.
        void SetApplicationVolume(float volume);

        // Sets app mute state.
        void SetApplicationMuted(bool muted);
    }
}

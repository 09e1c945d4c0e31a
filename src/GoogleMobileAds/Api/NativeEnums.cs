namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Represents values for gender used in targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so default(Gender) is Unknown and no gender is set.
        /// </summary>
        Unknown,
        Male,
        Female
    }

    /// <summary>
    /// Type of native ad, corresponds to unified native ad formats.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Allows you to build an ad using a custom layout, and configure how asset
        /// data is placed within that layout.
        /// </summary>
        CustomTemplate
    }
}

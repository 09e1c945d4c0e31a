namespace SYMETRO.Ads
{
    /// <summary>
    /// Marks an ad platform that AdController can pick from; the ad calls are in IAdMethods.
    /// </summary>
    public interface IAdPlatform
    {
    }
}

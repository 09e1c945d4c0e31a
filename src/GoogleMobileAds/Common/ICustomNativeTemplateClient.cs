using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Resembles GADNativeCustomTemplateAd.
    public interface ICustomNativeTemplateClient
    {
        // Returns the identifier for the client's Custom Native Template.
        string GetTemplateId();

        // Returns an image for the given key, which represents the imageName attribute that was defined in Admob.
        byte[] GetImageByteArray(string key);


        // Allows you to enumerate the available assetName attributes that were defined in Admob.
        List<string> GetAvailableAssetNames();

        // Returns a string for the given key, which represents the attribute assetName that was defined in Admob.
        string GetText(string key);

        // Performs a programmatitcal click on the view that was defined with the given assetName in Admob.
        void PerformClick(string assetName);

        // Informs Admob that the native ad was seen.
        void RecordImpression();
    }
}

using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Interface for custom native ads.
    /// <summary>Represent a custom native ad.</summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>The native ad's template id.</summary>
        string GetTemplateId();

        /// <summary>Get image asset byte array (PNG or JPG).</summary>
        byte[] GetImageByteArray(string key);

        /// <summary>Get a list containing all available asset names.</summary>
        List<string> GetAvailableAssetNames();

        /// <summary>The text of the asset for the given key.</summary>
        string GetText(string key);

        /// <summary>Perform a click on a custom asset.</summary>
        void PerformClick(string assetName);

        /// <summary>Records an impression triggered manually.</summary>
        void RecordImpression();
    }
}

using System;

namespace GoogleMobileAds.Common
{
    // Interface for native ad loaders.
    /// <summary>AdLoader object.</summary>
    public interface IAdLoaderClient
    {
        /// <summary>A ad request was triggered by caling LoadAd.</summary>
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        /// <summary>AdLoader failed to load an ad.</summary>
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>A custom native ad is loaded.</summary>
        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;
    }
}

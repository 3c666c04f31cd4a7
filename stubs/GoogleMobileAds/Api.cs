// Stand-in for the Google Mobile Ads plug-in's API, not the plug-in's own code: there is no ad
// network here, so a loaded ad stays loaded and showing one prints that it was shown.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>An ad request, made by its Builder.</summary>
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    /// <summary>A full-screen ad for one ad unit.</summary>
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = request != null;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                Console.WriteLine("ad: interstitial " + adUnitId + " shown");
            }
        }
    }

    /// <summary>Arguments of an ad that failed to load.</summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    /// <summary>Arguments of a custom native ad that loaded.</summary>
    public class CustomNativeEventArgs : EventArgs
    {
    }
}

namespace GoogleMobileAds.Common
{
    // Interface for mobile ads client.
    /// <summary>MobileAds interact with the Google Mobile Ads SDK.</summary>
    public interface IMobileAdsClient
    {
        /// <summary>Initialize the Google Mobile Ads SDK.</summary>
        /// <remarks>Platform specific.</remarks>
        void Initialize(string appId);

        /// <summary>Sets the app's muted state and volume when played with
        /// ad sounds. Ranges from 0.0 (silence) to 1.0 (full volume).
        /// <remarks>Platform specific.</remarks></summary>
        void SetApplicationVolume(float volume);

        /// <summary>Sets the app's muted state when played with ad sounds.
        /// <remarks>Platform specific.</remarks></summary>
        void SetApplicationMuted(bool muted);

    }
}

namespace GoogleMobileAds.Api
{
    /// <summary> Specifies the ad types that can be requested. </summary>
    public enum NativeAdType
    {
        /// <summary> A template based ad. </summary>
        CustomTemplate
    };
}

namespace GoogleMobileAds.Api
{
    /// <summary> The user's gender. </summary>
    public enum Gender
    {
        /// <summary>
        /// Zero is the default value of any unset Gender.
        /// </summary>
        Unknown = 0,

        /// <summary> The user's gender is male. </summary>
        Male = 1,

        /// <summary> The user's gender is female. </summary>
        Female = 2,
    }
}

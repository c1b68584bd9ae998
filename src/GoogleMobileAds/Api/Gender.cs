namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This enum specifies the various genders.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender for an ad request is unknown or unspecified.
        /// </summary>
        Unknown,

        /// <summary>
        /// Gender for an ad request is male.
        /// </summary>
        Male,

        /// <summary>
        /// Gender for an ad request is female.
        /// </summary>
        Female
    }
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum to specify native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom template ads.
        /// </summary>
        CustomTemplate
    }
}

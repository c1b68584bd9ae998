namespace ChartboostSDK
{
    /// <summary>
    ///  An enumeration indicating the type of error that occurred when openeing a Uri.
    /// </summary>
    public enum CBClickError
    {
        /// <summary>
        /// Values are explicit, so reordering members keeps their numbers.
        /// </summary>
        UriInvalid = 0,
        UriUnrecognized = 1,
        AgeGateFailure = 2,
        Internal = 3,
    }
}

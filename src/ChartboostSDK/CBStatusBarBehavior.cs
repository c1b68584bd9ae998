namespace ChartboostSDK
{
    /// <summary>
    /// An enumeration indicating the desired status bar behavior when displaying a full-screen ad.
    /// </summary>
    public enum CBStatusBarBehavior
    {
        /// Status bar will not update when an ad is shown.
        Ignore = 0,
        /// This setting causes the status bar to update depending on what buttons are visible on the ad view.
        RespectButtons = 1,
        /// This setting causes a fullscreen ad to hide the status bar.
        Respect = 2,
    }
}

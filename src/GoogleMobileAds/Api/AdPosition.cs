namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This enum specifies the positions where a banner ad can be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Align the banner view to the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Align the banner view to the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Align the banner view to the top left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Align the banner view to the top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Align the banner view to the bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Align the banner view to the bottom right of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Align the banner view to the center of the screen.
        /// </summary>
        Center = 6
    }
}

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the ad position for the `BannerView` to be displayed on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Position of a banner view on screen.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}

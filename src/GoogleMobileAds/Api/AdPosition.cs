using GoogleMobileAds.Common;


namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The ad position for the banner.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The explicit values keep the enum numbers stable across changes.
        /// </summary>
        Top = 0,  /// Banner appears at top of the screen.
        Bottom = 1,  /// Banner appears at bottom of the screen.
    }
}

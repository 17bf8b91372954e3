#if !NETFX_CORE
namespace GoogleMobileAds.Api 
{
    /// <summary>
    /// The position in which an ad view should appear on Android and iOS.
    /// </summary>
    public enum AdPosition 
    {
        /// <summary>
        /// At the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// At the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// At the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// At the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// At the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// At the bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Centered on the screen.
        /// </summary>
        Center,

        /// <summary>
        /// Uses the x, y location to position the ad. 
        /// </summary>
        Custom
    }
}
#endif

#if !NETFX_CORE
namespace GoogleMobileAds.Api 
{
    /// <summary>
    /// The advanced native ad formats supported by the Mobile Ads SDK.
    /// </summary>
    public enum NativeAdType 
    {
        /// <summary>
        /// Custom templated ads.
        /// </summary>
        CustomTemplate
    }
}
#endif

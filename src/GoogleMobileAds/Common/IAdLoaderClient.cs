using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common 
{
    /// <summary>
    /// Platform-side loader for native custom template ads.
    /// </summary>
    internal interface IAdLoaderClient 
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Occurs when a native custom template ad has been successfully loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Load results arrive only through the two events above.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}

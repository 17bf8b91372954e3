namespace GoogleMobileAds.Api 
{
    /// <summary>
    /// Enum for tracking the resolution of an <see cref="ICustomInAppPurchase"/>.
    /// </summary>
    public enum  PurchaseResolutionType 
    {
        /// <summary>
        /// Unable to determine resolution.
        /// </summary>
        Failure,
        /// <summary> 
        /// Purchase recorded successfully.
        /// </summary>
        Success,

        /// <summary>
        /// The user cancelled the purchase.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The content was an invalid product.
        /// </summary>
        InvalidProduct
    }
}

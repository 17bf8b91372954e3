namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A callback interface for custom in-app purchase fulfillment.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Given an in-app purchase containing a product ID and an inquiry for determining the resolution of 
        /// the purchase, determine whether or not to fulfill the purchase request. 
        /// </summary>
        /// <param name="purchase"> The purchase to be processed. </param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}

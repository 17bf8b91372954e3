namespace GoogleMobileAds.Api 
{
    /// <summary>
    /// Interface for Unity Purchasing in-app purchase result object passed to a <see cref="IDefaultInAppPurchaseProcessor"/>'s 
    /// completion callback. Interface for an in-app purchase result object passed to the Unity Purchasing API.
    /// </summary>
    public interface IInAppPurchaseResult 
    {
        /// <summary>
        /// The ID of the purchased in-app product. 
        /// </summary>
        string ProductId
        {
            // The product id of the completed purchase.
            get;
        }

        /// <summary>
        /// Notify the Unity plugin that this transaction can be finished. This method must be called as part of the 
        /// implementation of <see cref="IDefaultInAppPurchaseProcessor.ProcessCompletedInAppPurchase"/>.
        /// </summary>
        void FinishPurchase();
    }
}

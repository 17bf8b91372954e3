namespace GoogleMobileAds.Api 
{
    /// <summary>
    /// Interface for the main data-carrying object passed to a custom in-app purchase processor. 
    /// </summary>
    public interface ICustomInAppPurchase 
    {
        /// <summary>
        /// Gets the product ID for the in-app purchase. 
        /// </summary>
        string ProductId
        {
            // The product being purchased, used to decide the resolution.
            get;
        }

        /// <summary>
        /// Record the resolution of an in-app purchase.
        /// </summary>
        /// <param name="resolution"> The resolution. </param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}

namespace GoogleMobileAds.Api 
{
    /// <summary>
    /// A callback interface for in-app product validation and fulfillment for the standard 
    /// Unity Purchasing API.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Callback to process a completed in-app purchase. If verification succeeds, the game 
        /// should controlsume the purchase and deliver the in-app item. After processing the result,
        /// your application must call FinishPurchase to complete the transaction.
        /// </summary>
        /// <param name="result">The in-app purchase result to process.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Gets a value indicating whether the specified sku is a valid purchase. 
        /// </summary>
        /// <returns> <c>true</c> if is valid purchase; otherwise, <c>false</c>.</returns>
        /// <param name="sku">The sku for the in-app purchase to check.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the Android public key used to verify in-app purchases. Required for the Google Play platform.
        /// See <see href="https://developer.android.com/google/play/billing/billing_admin.html#web-app-example"> here </see>
        /// for details about the Android public key.
        /// </summary>
        string AndroidPublicKey
        {
            // Used to verify purchases on Google Play, and required on that platform.
            get;
        }
    }
}

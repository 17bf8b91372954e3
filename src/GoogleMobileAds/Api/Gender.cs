namespace GoogleMobileAds.Api 
{
    /// <summary>
    /// Declares a user's gender (legacy).
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Declares the user's gender to be unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Declares the user's gender to be male. 
        /// </summary>
        Male,

        /// <summary>
        /// Delcares the user's gender to be female.
        /// </summary>
        Female
    }
}

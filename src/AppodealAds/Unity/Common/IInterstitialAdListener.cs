namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// Implementers receive five argument-free callbacks. A load failure reports no reason, so any
    /// retry must not depend on one.
    /// </summary>
    public interface IInterstitialAdListener
    {
        /// <summary>
        /// Raised when an interstitial ad is received.
        /// </summary>
        void onInterstitialLoaded();

        /// <summary>
        /// Raised when an interstitial ad failed to load.
        /// </summary>
        void onInterstitialFailedToLoad();

        /// <summary>
        /// Raised when an interstitial ad is shown.
        /// </summary>
        void onInterstitialShown();

        /// <summary>
        /// Raised when the user is about to return to the application after closing the displayed interstitial ad.
        /// </summary>
        void onInterstitialClosed();

        /// <summary>
        /// Raised when user clicked on interstitial ad.
        /// </summary>
        void onInterstitialClicked();
    }
}

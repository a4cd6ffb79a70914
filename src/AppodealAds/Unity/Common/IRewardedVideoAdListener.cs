using System;

namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// Reward data arrives only through onRewardedVideoFinished, with an amount and a reward type
    /// name. The other four callbacks carry no arguments, so grant rewards there.
    /// </summary>
    public interface IRewardedVideoAdListener
    {
        /// <summary>
        /// Raised when a rewarded video ad is received.
        /// </summary>
        void onRewardedVideoLoaded();

        /// <summary>
        /// Raised when a rewarded video ad failed to load.
        /// </summary>
        void onRewardedVideoFailedToLoad();

        /// <summary>
        /// Raised when a rewarded video ad is shown.
        /// </summary>
        void onRewardedVideoShown();

        /// <summary>
        /// Raised when the user should be rewarded for watching a rewarded video ad.
        /// </summary>
        /// <param name="amount">Amount of reward.</param>
        /// <param name="name">Type of reward.</param>
        void onRewardedVideoFinished(int amount, string name);

        /// <summary>
        /// Raised when the user is about to return to the application after closing a rewarded video ad.
        /// </summary>
        void onRewardedVideoClosed();
    }
}

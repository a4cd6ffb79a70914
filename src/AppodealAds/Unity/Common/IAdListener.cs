/*
 * Declares the Fire methods an implementer uses to report a reward amount, a load, a load failure
 * with a message, and the open, closing, closed and leave-application stages.
 */
using AppodealAds.Unity.iOS;

namespace AppodealAds.Unity.Common
{
    internal interface IAdListener
    {
        void FireRewardUser(int amount);
        void FireAdLoaded();
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }
}

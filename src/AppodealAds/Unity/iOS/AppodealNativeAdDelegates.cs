/*
 * Delegate shapes for native callbacks: one with no arguments, and one carrying a reward amount
 * and name.
 */
namespace AppodealAds.Unity.iOS
{
    internal delegate void AppodealNativeDelegate();
    internal delegate void AppodealRewardedVideoDidFinishDelegate(int amount, string name);
}

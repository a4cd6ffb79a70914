// Stand-in for the Appodeal ad service, which is not on this machine: initialize marks the ad types loaded,
// a video plays at once through the listener's callbacks, and an interstitial is only printed.
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 1, VIDEO = 2;
		static int _loaded;
		static IVideoAdListener _videoListener;

		public static void initialize (string appKey, int adTypes) => _loaded |= adTypes;

		public static bool isLoaded (int adTypes) => (_loaded & adTypes) == adTypes;

		public static void setVideoCallbacks (IVideoAdListener listener) => _videoListener = listener;

		public static void show (int adTypes)
		{
			if ((adTypes & INTERSTITIAL) != 0)
				Console.WriteLine ("Appodeal: interstitial shown");
			if ((adTypes & VIDEO) != 0) {
				Console.WriteLine ("Appodeal: video played");
				_videoListener?.onVideoShown ();
				_videoListener?.onVideoFinished ();
				_videoListener?.onVideoClosed ();
			}
		}
	}
}

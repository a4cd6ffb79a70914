/*
 * Connects the game to the Appodeal ad network. Start registers this component for rewarded-video
 * callbacks and initializes video and interstitial ads. StartVideo clears _videoFinished,
 * onVideoFinished sets it, and onVideoClosed reads it to either respawn through
 * GameControllerScript or end the run through GameUI.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdvertisingController : MonoBehaviour, IVideoAdListener
{

	GameUI UI;
	GameControllerScript GC;
	bool _videoFinished;
	string appKey = "YOUR_APPODEAL_APP_KEY";

	// Use this for initialization
	void Start ()
	{
		UI = GetComponent <GameUI> ();
		GC = GetComponent <GameControllerScript> ();

		Appodeal.setVideoCallbacks (this);
		Appodeal.initialize (appKey, Appodeal.VIDEO | Appodeal.INTERSTITIAL);
	}

	public void StartVideo ()
	{
		Appodeal.show (Appodeal.VIDEO);
		UI.InGame ();
		_videoFinished = false;
	}

	public void ShowInterstitial ()
	{
		// An interstitial can appear only when the game counter that GameControllerScript.Start
		// increments is a multiple of 5 (5, 10, 15...), and only if one is already loaded.
		if (PlayerPrefs.GetInt ("AmounOfGames") % 5 == 0)
			if (Appodeal.isLoaded (Appodeal.INTERSTITIAL))
				Appodeal.show (Appodeal.INTERSTITIAL);
	}

	public void onVideoFailedToLoad ()
	{
	}

	public void onVideoClosed ()
	{
		if (_videoFinished)
			GC.Respawn ();
		else
			UI.GameOver ();
	}

	public void onVideoFinished ()
	{
		_videoFinished = true;
		UI.InGame ();
	}

	public void onVideoShown ()
	{
	}

	public void onVideoLoaded ()
	{
	}
}

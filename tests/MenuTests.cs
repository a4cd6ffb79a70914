/*
 * Checks the menu and shop: which canvas is shown, how control, sound and skin choices are stored
 * in PlayerPrefs and carried into the game scene, and what the leaderboard prints with and without
 * sign-in. Scene 1 is the menu, entered either directly or from scene 0 after its two-second
 * splash.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void OneCanvasAtATimeEscapeReturnsAndTiltTurnsTheLogo ()
	{
		Play.Start (1, "wait 0.1", "click MenuUI Settings");
		Assert.Equal (new[] { "SettingsCanvas" }, Play.Canvases ());
		Play.Run ("click MenuUI Shop");
		Assert.Equal (new[] { "ShopCanvas" }, Play.Canvases ());
		Play.Run ("key Escape", "wait 0.1");
		Assert.Equal (new[] { "MainMenuCanvas" }, Play.Canvases ());
		Play.Run ("tilt 0.5", "wait 1");
		// A tilt of 0.5 held for one second leaves the logo at -75 degrees about z.
		Assert.Equal (-75f, Play.Named ("Logo").transform.eulerAngles.z, 0);
	}

	[Fact]
	public void TheChosenControlIsStoredAndStaysGreyedWhenTheMenuOpensAgain ()
	{
		Play.Start (1, "wait 0.1", "click MenuControllerScript SetJoystickControl");
		Assert.Equal (1, PlayerPrefs.GetInt ("Control"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Instruction"));
		foreach (var reopened in new[] { false, true }) {
			if (reopened)
				Play.Load (1, "wait 0.1");
			// A red channel of 96 marks the chosen button as greyed and 255 the other; the loop
			// checks both before and after a reload.
			Assert.Equal (96, Play.Find<MenuUI> ().JoystickControlButton.color.r);
			Assert.Equal (255, Play.Find<MenuUI> ().TiltControlButton.color.r);
		}
		Play.Run ("click MenuControllerScript SetTiltControl");
		Play.Load (1, "wait 0.1");
		// Instruction 1 and 2 pick the tilt and joystick pictures in the game scene, as FlowTests
		// and WorldTests show.
		Assert.Equal ((0, 1), (PlayerPrefs.GetInt ("Control"), PlayerPrefs.GetInt ("Instruction")));
		Assert.Equal (96, Play.Find<MenuUI> ().TiltControlButton.color.r);
		Assert.Equal (255, Play.Find<MenuUI> ().JoystickControlButton.color.r);
	}

	[Fact]
	public void SoundTurnsOffAndAGameStartedMutedStaysMuted ()
	{
		Play.Reset ();
		PlayerPrefs.SetInt ("SoundState", 1);
		Play.Load (1, "wait 0.1", "click SoundControllerScript ChangeSoundState");
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundState"));
		Assert.Equal ("SoundOff", Play.Find<SoundControllerScript> ().SoundImage.sprite.name);
		Assert.Equal (0f, Play.Find<AudioSource> ().volume);
		// A fresh load of the game scene reads SoundState 0 and starts muted.
		Play.Load (2, "wait 0.1");
		Assert.Equal (0f, Play.Find<AudioSource> ().volume);
		Play.Run ("click SoundControllerScript ChangeSoundState");
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundState"));
		Assert.Equal ("SoundOn", Play.Find<SoundControllerScript> ().SoundImage.sprite.name);
		Assert.Equal (1f, Play.Find<AudioSource> ().volume);
	}

	[Fact]
	public void TheShopSellsASkinForDiamondsAndThePlayerWearsIt ()
	{
		// Waiting 2.1 s lets the splash move on to the menu; the 5 diamonds are the first-launch
		// default.
		Play.Start (0, "wait 2.1", "click SkinScript ChangeSkin -1");
		var shop = Play.Find<SkinScript> ();
		Assert.Equal ("Selected", shop.SkinInfo.text);
		// Two clicks with no wait between them land on the 5-diamond skin.
		Play.Run ("click SkinScript ChangeSkin 1", "click SkinScript ChangeSkin 1");
		Assert.Equal ("Price: 5", shop.SkinInfo.text);
		Play.Run ("wait 1", "click SkinScript SelectSkin");
		Assert.Equal ((0, 1, 1), (PlayerPrefs.GetInt ("Diamonds"), PlayerPrefs.GetInt ("Skin 1"), PlayerPrefs.GetInt ("SelectedSkin")));
		Assert.Equal (("Selected", "0"), (shop.SkinInfo.text, shop.DiamondCounter.text));
		// With 0 diamonds the 10-diamond skin is not bought, and the selection stays at skin 1.
		Play.Run ("click SkinScript ChangeSkin 1", "wait 1", "click SkinScript SelectSkin");
		Assert.Equal ("Price: 10", shop.SkinInfo.text);
		Assert.Equal ((0, 0, 1), (PlayerPrefs.GetInt ("Diamonds"), PlayerPrefs.GetInt ("Skin 2"), PlayerPrefs.GetInt ("SelectedSkin")));
		Play.Run ("click SkinScript ChangeSkin -1", "wait 1", "click SkinScript ChangeSkin -1");
		Assert.Equal ("Select", shop.SkinInfo.text);
		Play.Load (2, "wait 0.1", "click GameUI CloseInstruction", "wait 0.6");
		Assert.Equal ("Skin 1", Play.Find<PlayerScript> ().Ball.GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void TheLeaderboardShowsTheBestScoreReportedWhileSignedIn ()
	{
		Play.Start (1, "wait 0.1");
		// Entered at scene 1, the splash never signed in, so the reported 42 is not recorded.
		Assert.Contains ("no scores", Play.Output ("click GPSController NewRecord 42", "click GPSController ShowLeaderboard"));
		Play.Start (0, "wait 2.1");
		// Of 42 and 7, the leaderboard keeps the higher.
		var output = Play.Output ("click GPSController NewRecord 42", "click GPSController NewRecord 7", "click GPSController ShowLeaderboard");
		Assert.Contains ("leaderboard " + GPSController.leaderboard_best_circle_ever_in_the_world + ": best score 42", output);
	}
}

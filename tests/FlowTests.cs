/*
 * Drives whole rounds of the game scene through Play's commands and checks the canvases, texts,
 * stored values and printed lines after a death, a respawn, a rewarded video, a restart, a pause
 * and the first instruction. Each test starts from cleared PlayerPrefs. Game sets Instruction to
 * 0, so the round begins without the instruction canvas. The stored Diamonds decide whether a
 * death offers Respawn or goes straight to GameOver.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests
{
	// The player rolls onto the start marker, so the camera moves, and is left standing until the kill zone takes it.
	static readonly string[] StartCameraAndStand = { "wait 2.1", "tilt 0.5", "wait 0.15", "tilt 0", "wait 3.5" };

	static void Game (int diamonds, params string[] commands)
	{
		Play.Reset ();
		PlayerPrefs.SetInt ("Instruction", 0);
		PlayerPrefs.SetInt ("Diamonds", diamonds);
		Play.Load (2, commands);
	}

	static GameControllerScript Controller => Play.Find<GameControllerScript> ();

	[Fact]
	public void DeathOffersARespawnWhileDiamondsAllowElseGameOverWithTheScore ()
	{
		Game (1, "wait 0.1");
		Social.localUser.Authenticate (success => { });
		Play.Run (StartCameraAndStand);
		Assert.Equal (new[] { "Respawn" }, Play.Canvases ());
		Assert.Equal ("x1", Controller.DiamondAmount.text);
		// Output's text comes first in the expected string, so this also proves that the
		// five-second wait prints nothing.
		Assert.Equal ("Score: 2", Play.Output ("wait 5") + Controller.LastScore.text);
		Assert.Equal (new[] { "GameOver" }, Play.Canvases ());
		Assert.Equal ("New best score!", Controller.BestScore.text);
		// The Authenticate call before the death is what lets the score reach the leaderboard;
		// MenuTests shows that a report made while signed out gives no scores.
		Assert.Contains ("best score 2", Play.Output ("click GPSController ShowLeaderboard"));
		PlayerPrefs.SetInt ("Diamonds", 0);
		// With no diamonds the same death skips Respawn, and an equal score shows the best-score
		// line instead of the new-record one.
		Play.Load (2, StartCameraAndStand);
		Assert.Equal (new[] { "GameOver" }, Play.Canvases ());
		Assert.Equal (("Best score: 2", "Score: 2"), (Controller.BestScore.text, Controller.LastScore.text));
	}

	[Fact]
	public void RespawnPaysClimbsToTheFirstLevelNotReachedCountsDownAndMovesOn ()
	{
		Game (4, StartCameraAndStand);
		Play.Run ("click GameControllerScript Respawn", "wait 1");
		Assert.Equal (3, PlayerPrefs.GetInt ("Diamonds"));
		Assert.Equal ("3", Controller.Timer.text);
		// The camera is put 2 to 3 below 5.86, the height of the first level, which the player had
		// not reached.
		Assert.InRange (Play.Camera.position.y, 5.86f - 3f, 5.86f - 2f);
		Play.Run ("wait 1");
		Assert.Equal ("2", Controller.Timer.text);
		// During the countdown the player holds at x 0.
		Assert.Equal (0f, Play.Player.x);
		Play.Run ("wait 1.1");
		var y = Play.Camera.position.y;
		Play.Run ("wait 1");
		Assert.Equal ("", Controller.Timer.text);
		Assert.True (Play.Camera.position.y > y + 0.5f);
		Play.Run ("wait 8");
		Assert.Equal ("x3", Controller.DiamondAmount.text);
		// The second respawn takes all 3 remaining diamonds, against 1 for the first.
		Play.Run ("click GameControllerScript Respawn");
		Assert.Equal (0, PlayerPrefs.GetInt ("Diamonds"));
	}

	[Fact]
	public void AFinishedVideoRespawnsAndAnUnfinishedOneEndsTheGame ()
	{
		Game (1, StartCameraAndStand);
		Assert.True (Play.Find<GameUI> ().FreeContinue.gameObject.activeSelf);
		Assert.Contains ("video played", Play.Output ("click AdvertisingController StartVideo"));
		Assert.True (Controller.AbleRespawn);
		Assert.Equal (new[] { "PlayGame" }, Play.Canvases ());
		// The closing callback arriving after the respawn still ends the game.
		Play.Run ("click AdvertisingController onVideoClosed");
		Assert.Equal (new[] { "GameOver" }, Play.Canvases ());
	}

	[Fact]
	public void RestartReloadsWithAnInterstitialEveryFifthGameAndHomeOpensTheMenu ()
	{
		Play.Reset ();
		PlayerPrefs.SetInt ("AmounOfGames", 4);
		Play.Load (2, "wait 0.1");
		// Starting from 4, the stored count is 6 after the load and one restart; that restart
		// shows the interstitial and the next one does not.
		Assert.Contains ("interstitial shown", Play.Output ("click GameControllerScript Restart", "wait 0.1"));
		Assert.Equal ((2, 6), (Host.Scene, PlayerPrefs.GetInt ("AmounOfGames")));
		Assert.DoesNotContain ("interstitial", Play.Output ("click GameControllerScript Restart", "wait 0.1"));
		Play.Run ("click GameControllerScript Home", "wait 0.1");
		Assert.Equal (1, Host.Scene);
	}

	[Fact]
	public void PauseStopsTheGameContinueResumesAndEscapeTogglesThePauseScreen ()
	{
		Play.Game ("wait 2.1", "tilt 0.5", "wait 0.15", "tilt 0", "wait 0.5", "click GameControllerScript Pause", "wait 0.1");
		var y = Play.Camera.position.y;
		Play.Run ("wait 1");
		Assert.Contains ("Pause", Play.Canvases ());
		// Compared to three decimal places: the camera stands still while paused.
		Assert.Equal (y, Play.Camera.position.y, 3);
		Play.Run ("click GameControllerScript Continue", "wait 0.5");
		Assert.Equal (new[] { "PlayGame" }, Play.Canvases ());
		Assert.True (Play.Camera.position.y > y + 0.3f);
		Play.Run ("key Escape", "wait 0.1");
		Assert.Equal (new[] { "PlayGame", "Pause" }, Play.Canvases ());
		y = Play.Camera.position.y;
		Play.Run ("wait 1");
		Assert.Equal (y, Play.Camera.position.y, 3);
		Play.Run ("key Escape", "wait 0.5");
		Assert.Equal (new[] { "PlayGame" }, Play.Canvases ());
		Assert.True (Play.Camera.position.y > y + 0.3f);
		// Escape also resumes from the Pause button.
		Play.Run ("click GameControllerScript Pause", "wait 0.1", "key Escape", "wait 0.5");
		Assert.True (Play.Camera.position.y > y + 1f);
	}

	[Fact]
	public void TheInstructionShowsTheChosenControlsPictureUntilClosedForGood ()
	{
		Play.Reset ();
		PlayerPrefs.SetInt ("Instruction", 2);
		// The tilt during the instruction leaves the player at x 0, and Instruction 2 picks the
		// joystick picture.
		Play.Load (2, "wait 3", "tilt 0.5", "wait 0.5", "tilt 0");
		Assert.Equal (new[] { "Instruction" }, Play.Canvases ());
		Assert.Equal (0f, Play.Player.x, 2);
		Assert.Equal ("JoystickInstruction", Play.Find<GameUI> ().InstructionsImage.sprite.name);
		Play.Run ("click GameUI CloseInstruction");
		Assert.Equal (0, PlayerPrefs.GetInt ("Instruction"));
		Play.Load (2, "wait 0.1");
		Assert.Equal (new[] { "PlayGame" }, Play.Canvases ());
	}
}

/*
 * Checks the splash scene: it signs in to Play Games once and switches to the menu after two
 * seconds, and on first launch it writes default PlayerPrefs that a later launch keeps.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void SignsInAndOpensTheMenuAfterTwoSeconds ()
	{
		Play.Reset ();
		Host.Load (0);
		var output = Play.Output ("wait 1.9");
		Assert.Equal (0, Host.Scene);
		Assert.Single (output.Split ('\n'), line => line.Contains ("Play Games: signed in"));
		Assert.True (Social.localUser.authenticated);
		Play.Run ("wait 0.2");
		Assert.Equal (1, Host.Scene);
	}

	[Fact]
	public void FirstLaunchWritesTheDefaultsOnce ()
	{
		Play.Start (0, "wait 0.1");
		Assert.Equal (5, PlayerPrefs.GetInt ("Diamonds"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Skin 0"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Skin 1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SelectedSkin"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundState"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Instruction"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Control"));
		Assert.Equal (1, PlayerPrefs.GetInt ("GameCounter"));
		PlayerPrefs.SetInt ("Diamonds", 2);
		// A second launch keeps the changed Diamonds and leaves GameCounter at 1, so the defaults
		// are not written again.
		Play.Load (0, "wait 0.1");
		Assert.Equal (2, PlayerPrefs.GetInt ("Diamonds"));
		Assert.Equal (1, PlayerPrefs.GetInt ("GameCounter"));
	}
}

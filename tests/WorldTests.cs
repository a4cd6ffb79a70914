/*
 * Exercises the game scene's world: the start position, the level generator and its enemy chance,
 * the pillar patch on the next level, tilt, joystick and jump control, edge wrap, ice, block
 * breaking, the rising camera and score, enemies and diamonds. Tests force a case by placing
 * objects with Play.Spawn, moving the camera or setting private generator fields by reflection.
 * They then advance time with commands and read positions, tags and layers.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class WorldTests
{
	/// <summary>
	/// Rounded to 2 decimals so float drift does not break the exact comparisons.
	/// </summary>
	static float[] LevelHeights () => GameObject.FindGameObjectsWithTag ("Level").Select (l => (float)Math.Round (l.transform.position.y, 2)).ToArray ();

	// Puts the camera's kill zone on the lowest level, so the generator replaces it.
	static void ReplaceLowestLevel ()
	{
		// With 7.35 below and 12.5 above, a lowest level at 5.86 puts the camera at 11.01;
		// Host.Step runs one frame so the generator reacts.
		Play.Camera.position = new Vector3 (0f, LevelHeights ().Min () - 7.35f + 12.5f, -1f);
		Host.Step ();
	}

	[Fact]
	public void PlayLoadsTheGameWithThePlayerOnTheStartFloorAndTheInstruction ()
	{
		Play.Start (0, "wait 2.1", "click MenuControllerScript PlayGame", "wait 0.1");
		Assert.Equal (2, Host.Scene);
		Assert.Equal (new Vector2 (0f, -9.8f).ToString (), Play.Player.ToString ());
		Assert.Equal (new[] { "Instruction" }, Play.Canvases ());
		Assert.Equal ("TiltInstruction", Play.Find<GameUI> ().InstructionsImage.sprite.name);
	}

	[Fact]
	public void LevelsLeavingTheCameraAreReplacedOnTopWithEnemiesMoreOftenAsTheChanceRises ()
	{
		Play.Game ("wait 0.1");
		Assert.Equal (new[] { 5.86f, 15.87f, 25.88f }, LevelHeights ());
		for (int i = 0; i < 30; i++)
			ReplaceLowestLevel ();
		// Levels stand 10.01 apart, so 30 replacements lift each one by 300.3: 5.86 becomes
		// 306.16.
		Assert.Equal (new[] { 306.16f, 316.17f, 326.18f }, LevelHeights ());
		var rare = GameObject.FindGameObjectsWithTag ("Enemy").Length;
		for (int i = 0; i < 8; i++)
			Play.Run ("click LevelGenerator UpEnemyChance");
		for (int i = 0; i < 30; i++)
			ReplaceLowestLevel ();
		var often = GameObject.FindGameObjectsWithTag ("Enemy").Length - rare;
		// The ranges are wide because enemy placement is random; the counts cover the 30 levels
		// drawn before and after the 8 raises.
		Assert.InRange (rare, 0, 12);
		Assert.InRange (often, 18, 30);
	}

	[Fact]
	public void APillarTurnsTheNextLevelsNeighbourCellsIntoIce ()
	{
		Play.Game ("wait 0.1");
		var generator = Play.Find<LevelGenerator> ();
		var field = (string name) => typeof(LevelGenerator).GetField (name, BindingFlags.Instance | BindingFlags.NonPublic);
		// Draws the given level under a pillar at column 8; gives the tags at a column of its bottom row.
		var under = (int number) => {
			// The pillar flag and column are set again before each replacement, and replacing
			// repeats until the generator's last level is the wanted number.
			do {
				field ("_lastLevelHavePillar").SetValue (generator, true);
				field ("_indexLastPillar").SetValue (generator, 8);
				ReplaceLowestLevel ();
			} while ((int)field ("_indexLastLevel").GetValue (generator) != number);
			var top = GameObject.FindGameObjectsWithTag ("Level").OrderBy (l => l.transform.position.y).Last ();
			var bottomRow = top.GetComponentsInChildren<BoxCollider2D> ().Where (b => Math.Abs (b.transform.position.y - (top.transform.position.y - 7.81f)) < 0.1f).ToArray ();
			// Columns sit 2.38 apart starting from -17.85, so column 8 is at x 1.19; the bottom
			// row lies 7.81 below the level's origin.
			return (int column) => bottomRow.Where (b => Math.Abs (b.transform.position.x - (-17.85f + 2.38f * column)) < 0.1f).Select (b => b.tag).OrderBy (t => t).ToArray ();
		};
		// Level 10's bottom row holds ice (5) at column 7 and nothing at 9: under a pillar at column 8 both become ice.
		var cell = under (10);
		Assert.Equal (new[] { "IceBlockL", "IceBlockR" }, cell (7));
		Assert.Empty (cell (8));
		Assert.Equal (new[] { "IceBlockL" }, cell (9));
		// Level 7 has its own pillar at column 12: the patch still clears column 8 and leaves 13 empty.
		cell = under (7);
		Assert.NotEmpty (cell (7));
		Assert.Empty (cell (8));
		Assert.Empty (cell (13));
	}

	[Fact]
	public void TiltMovesTheBallAndATapJumpsOnlyWhenGrounded ()
	{
		Play.Game ("wait 1", "tap", "wait 0.1");
		// The tap one second in leaves the ball at its start height of -9.8.
		Assert.Equal (-9.8f, Play.Player.y, 2);
		Play.Run ("wait 1", "tilt -0.5", "wait 0.2", "tilt 0");
		Assert.InRange (Play.Player.x, -2.1f, -1.7f);
		Play.Run ("tap", "wait 0.2");
		var body = Play.Find<PlayerScript> ().GetComponent<Rigidbody2D> ();
		var rising = body.velocity.y;
		Assert.True (rising > 15f);
		Play.Run ("tap", "wait 0.02");
		// A second tap 0.02 s later, while in the air, does not add speed.
		Assert.True (body.velocity.y < rising);
	}

	[Fact]
	public void TheJoystickMovesTheBallAndItsJumpButtonJumps ()
	{
		Play.Reset ();
		PlayerPrefs.SetInt ("Control", 1);
		Play.Load (2, "wait 2.1", "axis Horizontal -1", "wait 0.1", "axis Horizontal 0", "tap", "wait 0.1");
		Assert.Equal (new[] { "PlayGame", "Controller" }, Play.Canvases ().Except (new[] { "Instruction" }));
		Assert.InRange (Play.Player.x, -1.7f, -1.3f);
		Assert.Equal (-9.8f, Play.Player.y, 2);
		Play.Run ("button Jump", "wait 0.2");
		Assert.True (Play.Player.y > -6f);
	}

	[Fact]
	public void TheSideEdgesWrapAndIcePushes ()
	{
		Play.Game ("wait 2.1", "tilt -1", "wait 1.1", "tilt 0");
		// Rolling off the left edge brings the ball back on the right, hence a positive x.
		Assert.InRange (Play.Player.x, 10f, 20.15f);
		var ice = Play.Find<LevelGenerator> ().Level.GetComponent<LevelScript> ().Blocks [4];
		// The ice block goes just below the ball, and the ball is put on top of it.
		Play.Spawn (ice, Play.Player.x, -9.55f);
		Play.Find<PlayerScript> ().transform.position = new Vector2 (Play.Player.x, -8.45f);
		var x = Play.Player.x;
		Play.Run ("wait 0.5");
		Assert.True (Play.Player.x < x - 0.5f);
	}

	[Fact]
	public void AJumpBreaksOneBlockOfTheLevelAbove ()
	{
		Play.Game ("wait 2.1");
		var triangles = GameObject.FindGameObjectsWithTag ("Triangle").Length;
		Play.Run ("tap", "wait 1");
		var broken = Host.Objects.Where (o => o.layer == 9).ToArray ();
		// A jump either moves one block to layer 9 or removes one Triangle-tagged object, and
		// exactly one of these happens.
		Assert.Equal (1, broken.Length + triangles - GameObject.FindGameObjectsWithTag ("Triangle").Length);
		Assert.All (broken, b => Assert.True (b.GetComponent<BoxCollider2D> ().isTrigger));
	}

	[Fact]
	public void TheCameraStartsOnTheStartMarkerRisesFasterAndTheScoreIsItsHeight ()
	{
		Play.Game ("wait 2.1", "wait 0.5");
		Assert.Equal (-1.22f, Play.Camera.position.y, 2);
		Play.Run ("tilt 0.5", "wait 0.15", "tilt 0", "wait 0.1");
		// With the player gone nothing can end the round, so the camera keeps rising for all ten
		// samples.
		UnityEngine.Object.Destroy (Play.Find<PlayerScript> ().gameObject);
		var rise = new float[10];
		for (int second = 0; second < 10; second++) {
			var y = Play.Camera.position.y;
			Play.Run ("wait 1");
			rise [second] = Play.Camera.position.y - y;
		}
		// Each speed step eases from the last top speed to one 0.3 higher, up to 2.1.
		Assert.True (rise [1] < rise [5] && rise [5] < rise [9] && rise.Max () < 2.1f);
		var cameraScript = Play.Find<CameraScript> ();
		Assert.Equal (250, cameraScript.UpEdge.GetComponent<ParticleSystem> ().maxParticles);
		Assert.Equal (Play.Camera.position.y + 12.8f, cameraScript.UpEdge.transform.position.y, 1);
		// The score is the camera height plus 1, rounded, with each digit followed by a space: at
		// y 17.3 it is 18, shown as "1 8 ".
		var score = Convert.ToInt32 (Play.Camera.position.y + 1).ToString ();
		Assert.Equal (string.Concat (score.Select (digit => digit + " ")), Play.Find<GameControllerScript> ().Score.text);
	}

	[Fact]
	public void AnEnemyWaitsWalksStopsToShootABrokenBlockAndTurnsAtAPillar ()
	{
		Play.Game ("wait 0.1");
		var generator = Play.Find<LevelGenerator> ();
		var level = Play.Spawn (generator.Level, -22.8f, -40f);
		var map = new int [2, 16];
		// Row 0 holds type 1 blocks, with type 8 at column 3, the pillar the enemy turns at.
		for (int j = 0; j < 16; j++)
			map [0, j] = j == 3 ? 8 : 1;
		level.GetComponent<LevelScript> ().Build (map);
		Play.Run ("wait 0.02");
		// The twelfth block from the left is broken, on the enemy's path from x 20.25.
		var broken = level.GetComponentsInChildren<BlockScript> ().OrderBy (b => b.transform.position.x).ElementAt (11);
		broken.Destroyed ();
		var enemy = Play.Spawn (generator.Enemy, 20.25f, -45.8f);
		Play.Run ("wait 10.8");
		Assert.Equal (20.25f, enemy.transform.position.x);
		Play.Run ("wait 2");
		Assert.True (enemy.transform.position.x < 18f);
		Assert.Equal (9, broken.gameObject.layer);
		Play.Run ("wait 3");
		Assert.Equal (8, broken.gameObject.layer);
		Assert.False (broken.GetComponent<BoxCollider2D> ().isTrigger);
		var turned = false;
		// Polls every half second until the enemy moves right, giving up after 40 s of game time.
		for (float last = enemy.transform.position.x; !turned && Time.time < 40f; Play.Run ("wait 0.5")) {
			turned = enemy.transform.position.x > last;
			last = enemy.transform.position.x;
		}
		Assert.True (turned);
		Assert.InRange (enemy.transform.position.x, -10f, -6f);
	}

	[Fact]
	public void TouchingAnEnemyKillsThePlayer ()
	{
		Play.Game ("wait 0.5");
		Play.Spawn (Play.Find<LevelGenerator> ().Enemy, 0.8f, -9.8f);
		Play.Run ("wait 0.1");
		// After Reset there are no diamonds, so the death goes straight to GameOver without a
		// Respawn offer.
		Assert.Equal (new[] { "GameOver" }, Play.Canvases ());
	}

	[Fact]
	public void ADiamondTouchedCountsAndOneAtTheKillZoneGoes ()
	{
		Play.Game ("wait 0.5");
		var prefab = Play.Find<LevelGenerator> ().Diamond;
		Play.Spawn (prefab, 1f, -9.8f);
		var lost = Play.Spawn (prefab, 5f, -13.72f);
		Play.Run ("wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Diamonds"));
		// The second diamond, placed at the kill zone, has been destroyed, so the Unity object
		// test gives false.
		Assert.False (lost);
	}
}

/*
 * Builds the objects that each scene action creates when Host.Load calls it: Register fixes the
 * build order, and each scene method adds objects, components and the references the game's
 * scripts read from their fields. Helpers place objects at offsets under a parent, give colliders
 * a size and offset, and hang UI pieces under a canvas so Show can list them. Prefabs are made
 * inactive on each game scene load, and a copy made with Instantiate is active, with its
 * references into the copied tree pointing at the copies. The Ground layer ties the floor and
 * blocks to the ground masks of player and enemy.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects with the game's scripts on them, as the Unity scenes hold them. There is no art:
/// sprites are blank placeholders named for what they stand for. Prefabs are built inactive.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Layer 8 holds the start floor and every block prefab; the masks 1 &lt;&lt; Ground, which is
	/// 256, let OverlapCircle match those colliders, since it tests layerMask &amp; 1 &lt;&lt;
	/// layer.
	/// </summary>
	const int Ground = 8;

	/// <summary>Build indices 0 splash, 1 menu, 2 game; in creator mode the level creator's scene is scene 0.</summary>
	public static void Register (bool creator)
	{
		// Host.Load(i) runs Scenes[i], so the add order sets the build indices, and clearing first
		// lets a second Register replace the list rather than append to it.
		Host.Scenes.Clear ();
		Host.Scenes.Add (creator ? LevelCreatorScene : Splash);
		Host.Scenes.Add (Menu);
		Host.Scenes.Add (Game);
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged", int layer = 0)
	{
		var g = new GameObject (name) { tag = tag, layer = layer };
		g.transform.parent = parent?.transform;
		// The parent is set before the local position: the parent setter keeps the world position,
		// so setting the position first would leave x and y as world coordinates instead of
		// offsets from the parent.
		g.transform.localPosition = new Vector2 (x, y);
		return g;
	}

	static GameObject Prefab (string name, string tag = "Untagged", int layer = 0)
	{
		var g = Make (name, null, 0f, 0f, tag, layer);
		// Updates, physics and tag searches skip objects that are not activeInHierarchy, so a
		// prefab and its children stay out of the running scene; Clone sets activeSelf on the
		// copy's root.
		g.SetActive (false);
		return g;
	}

	static T Box<T> (GameObject g, float width, float height, bool trigger = false, float x = 0f, float y = 0f) where T : BoxCollider2D, new()
	{
		var box = g.AddComponent<T> ();
		box.size = new Vector2 (width, height);
		box.isTrigger = trigger;
		box.offset = new Vector2 (x, y);
		return box;
	}

	static Canvas Canvas (string name) => Make (name).AddComponent<Canvas> ();

	static Text Text (Canvas canvas, string name) => Make (name, canvas.gameObject).AddComponent<Text> ();

	static Image Image (Canvas canvas, string name) => Make (name, canvas.gameObject).AddComponent<Image> ();

	static Button Button (Canvas canvas, string name)
	{
		var image = Image (canvas, name);
		return image.gameObject.AddComponent<Button> ();
	}

	/// <summary>
	/// Each call makes new sprites, Skin 0 to Skin 11, so the shop and the player prefab hold
	/// separate arrays of twelve.
	/// </summary>
	static Sprite[] SkinSprites () => Enumerable.Range (0, 12).Select (i => new Sprite ("Skin " + i)).ToArray ();

	static void Splash ()
	{
		var splash = Make ("Splash");
		splash.AddComponent<SplashScript> ();
		splash.AddComponent<Reset> ();
	}

	static void Menu ()
	{
		var camera = Make ("Main Camera", tag: "MainCamera");
		var menu = camera.AddComponent<MenuUI> ();
		camera.AddComponent<MenuControllerScript> ();
		camera.AddComponent<AudioSource> ();
		var sound = camera.AddComponent<SoundControllerScript> ();
		camera.AddComponent<GPSController> ();
		var skins = camera.AddComponent<SkinScript> ();

		menu.MainMenuCanvas = Canvas ("MainMenuCanvas");
		menu.SettingsCanvas = Canvas ("SettingsCanvas");
		menu.ShopCanvas = Canvas ("ShopCanvas");
		menu.JoystickControlButton = Image (menu.SettingsCanvas, "JoystickControlButton");
		menu.TiltControlButton = Image (menu.SettingsCanvas, "TiltControlButton");
		menu.Logo = Make ("Logo");
		sound.SoundImage = Image (menu.SettingsCanvas, "SoundButton");
		sound.SoundOn = new Sprite ("SoundOn");
		sound.SoundOff = new Sprite ("SoundOff");

		skins.Skins = SkinSprites ();
		skins.LockedSkin = new Sprite ("LockedSkin");
		skins.UpperSkinButton = Button (menu.ShopCanvas, "UpperSkinButton");
		skins.LowerSkinButton = Button (menu.ShopCanvas, "LowerSkinButton");
		skins.UpperSkinButton.image.sprite = skins.Skins [0];
		skins.UpperSkinButton.gameObject.AddComponent<MoveButtonScript> ();
		skins.LowerSkinButton.gameObject.AddComponent<MoveButtonScript> ();
		skins.SkinInfo = Text (menu.ShopCanvas, "SkinInfo");
		skins.DiamondCounter = Text (menu.ShopCanvas, "DiamondCounter");
	}

	static void Game ()
	{
		var camera = Make ("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera> ();
		// A solid 50 by 1.5 box on the camera, which has no Rigidbody2D, so physics never moves
		// it, while a body overlapping it is pushed out as from any floor.
		Box<BoxCollider2D> (camera, 50f, 1.5f);
		camera.AddComponent<AudioSource> ();
		var cameraScript = camera.AddComponent<CameraScript> ();
		var controller = camera.AddComponent<GameControllerScript> ();
		var ui = camera.AddComponent<GameUI> ();
		var generator = camera.AddComponent<LevelGenerator> ();
		camera.AddComponent<AdvertisingController> ();
		camera.AddComponent<GPSController> ();
		var sound = camera.AddComponent<SoundControllerScript> ();

		foreach (var side in new[] { -1f, 1f })
			Box<BoxCollider2D> (Make ("Edge", camera, side * 21.65f, 0f, "Edge"), 1f, 60f);
		cameraScript.UpEdge = Make ("UpEdge", camera, tag: "UpEdge");
		// UpEdge is a trigger, so it sends only trigger messages and pushes nothing out; DownEdge
		// gets no collider at all.
		Box<BoxCollider2D> (cameraScript.UpEdge, 50f, 1f, true);
		cameraScript.UpEdge.AddComponent<ParticleSystem> ();
		cameraScript.DownEdge = Make ("DownEdge", camera);
		cameraScript.DownEdge.AddComponent<ParticleSystem> ();

		// The floor's top is at -10.95 + 0.5 = -10.45, and the Start trigger at -10.2 with half
		// height 0.25 spans -10.45 to -9.95, so it rests on that top.
		Box<BoxCollider2D> (Make ("StartFloor", null, 0f, -10.95f, layer: Ground), 42.3f, 1f);
		Box<BoxCollider2D> (Make ("Start", null, 2f, -10.2f, "Start"), 0.5f, 0.5f, true);

		ui.PlayGameCanvas = Canvas ("PlayGame");
		controller.Score = Text (ui.PlayGameCanvas, "Score");
		controller.Timer = Text (ui.PlayGameCanvas, "Timer");
		ui.GameOverCanvas = Canvas ("GameOver");
		controller.BestScore = Text (ui.GameOverCanvas, "BestScore");
		controller.LastScore = Text (ui.GameOverCanvas, "LastScore");
		ui.RespawnCanvas = Canvas ("Respawn");
		controller.RespawnScore = Text (ui.RespawnCanvas, "RespawnScore");
		controller.RespawnDiamonds = Text (ui.RespawnCanvas, "RespawnDiamonds");
		controller.DiamondAmount = Text (ui.RespawnCanvas, "DiamondAmount");
		ui.FreeContinue = Button (ui.RespawnCanvas, "FreeContinue");
		ui.DiamondTimer = Make ("DiamondTimer", ui.RespawnCanvas.gameObject);
		ui.DiamondTimer.AddComponent<Animator> ();
		ui.PauseCanvas = Canvas ("Pause");
		sound.SoundImage = Image (ui.PauseCanvas, "SoundButton");
		sound.SoundOn = new Sprite ("SoundOn");
		sound.SoundOff = new Sprite ("SoundOff");
		ui.InstructionCanvas = Canvas ("Instruction");
		ui.InstructionsImage = Image (ui.InstructionCanvas, "InstructionsImage");
		ui.TiltInstruction = new Sprite ("TiltInstruction");
		ui.JoystickInstruction = new Sprite ("JoystickInstruction");
		ui.Controller = Canvas ("Controller");

		controller.Player = PlayerPrefab ();
		generator.Level = LevelPrefab ();
		generator.Enemy = EnemyPrefab ();
		var diamond = Prefab ("Diamond", "Diamond");
		diamond.AddComponent<SpriteRenderer> ();
		Box<PolygonCollider2D> (diamond, 1f, 1f, true);
		var diamondScript = diamond.AddComponent<DiamondScript> ();
		diamondScript.Explosive = Prefab ("DiamondExplosion");
		// Sparks is a child of the diamond, so a clone's field is remapped to the clone's own
		// Sparks; Explosive is a separate prefab outside the tree, so every clone keeps pointing
		// at that one object.
		diamondScript.Sparks = Make ("Sparks", diamond);
		generator.Diamond = diamond;
	}

	// Mass and gravity let the 1300 impulse lift the ball about 11.5 units, a little over one level.
	static GameObject PlayerPrefab ()
	{
		var player = Prefab ("Player");
		var body = player.AddComponent<Rigidbody2D> ();
		// Impulse 1300 over mass 50 gives 26 units/s upward, gravity is 9.81 × 3 = 29.43, and 26²
		// / (2 × 29.43) ≈ 11.5.
		body.mass = 50f;
		body.gravityScale = 3f;
		var script = player.AddComponent<PlayerScript> ();
		// The Ball holds the Player tag and the circle, and the root holds the Rigidbody2D and
		// PlayerScript, so contact messages reach the ball's object and then the root holding the
		// body.
		script.Ball = Make ("Ball", player, tag: "Player");
		script.Ball.AddComponent<SpriteRenderer> ();
		script.Ball.AddComponent<CircleCollider2D> ().radius = 0.65f;
		// The Ram box spans 0.7 to 1.0 above the centre, just over the ball's top at 0.65; being
		// in the player's own tree, it is never pushed against the ball, because physics skips
		// pairs with the same root.
		script.Ram = Make ("Ram", player, 0f, 0.85f);
		script.Ram.AddComponent<RamScript> ();
		Box<BoxCollider2D> (script.Ram, 0.4f, 0.3f);
		script.Trail = Make ("Trail", player);
		script.GroundCheckC = Make ("GroundCheckC", player, 0f, -0.65f).transform;
		// The centre check sits at the ball's bottom, -0.65; the side checks at (±0.45, -0.6) lie
		// 0.75 from the centre, 0.1 outside the 0.65 circle.
		script.GroundCheckL = Make ("GroundCheckL", player, -0.45f, -0.6f).transform;
		script.GroundCheckR = Make ("GroundCheckR", player, 0.45f, -0.6f).transform;
		script._groundRadius = 0.15f;
		script.WhatIsGround = 1 << Ground;
		script.Skins = SkinSprites ();
		script.RotationSpeed = 100f;
		script.Explosion = Prefab ("Explosion");
		return player;
	}

	// The level's root stands at x -22.8; its trigger box covers the two rows, whose row 0 lies 6.9 below it.
	static GameObject LevelPrefab ()
	{
		var level = Prefab ("Level", "Level");
		var script = level.AddComponent<LevelScript> ();
		// Offset 22.8 puts the box centre at world x 0 when the root is at -22.8, and its height
		// of 2 spans 8.35 to 6.35 below the root, around row 0 at -6.9.
		Box<BoxCollider2D> (level, 40f, 2f, true, 22.8f, -7.35f);
		script.StartBlock = Make ("StartBlock", level, 0f, -6.9f).transform;
		// Six prefabs, each named and tagged with its string; the plain Block appears twice, at
		// indices 0 and 3, as two separate objects.
		script.Blocks = new[] { "Block", "MetallBlock", "Triangle", "Block", "IceBlockL", "IceBlockR" }.Select (BlockPrefab).ToArray ();
		return level;
	}

	static GameObject BlockPrefab (string tag)
	{
		var block = Prefab (tag, tag, Ground);
		block.AddComponent<SpriteRenderer> ().size = new Vector2 (2.355f, 0.885f);
		Box<BoxCollider2D> (block, 2.355f, 0.885f);
		// MetallBlock gets neither Animator nor BlockScript, so no script on it reacts to
		// contacts.
		if (tag != "MetallBlock") {
			block.AddComponent<Animator> ();
			block.AddComponent<BlockScript> ();
		}
		return block;
	}

	// The enemy walks by Translate with no gravity; its ground check reaches row 0 below it.
	static GameObject EnemyPrefab ()
	{
		var enemy = Prefab ("Enemy", "Enemy");
		enemy.AddComponent<SpriteRenderer> ();
		// The 1 by 0.7 box is centred 0.15 down, so its bottom is at -0.5; with no Rigidbody2D,
		// physics neither moves nor pushes the enemy, but its solid box still pushes bodies.
		Box<PolygonCollider2D> (enemy, 1f, 0.7f, false, 0f, -0.15f);
		var script = enemy.AddComponent<EnemyScript> ();
		script.Speed = 3f;
		script.GroundCheck = Make ("GroundCheck", enemy, 0f, -0.6f).transform;
		script.GroundRadius = 1.3f;
		script.WhatIsGround = 1 << Ground;
		script.BulletL = BulletPrefab ("BulletL", -1f);
		script.BulletR = BulletPrefab ("BulletR", 1f);
		script.Explosion = Prefab ("EnemyExplosion");
		return enemy;
	}

	// The body's velocity stands in for the flight animation: forward and down onto the row-0 cell ahead.
	static GameObject BulletPrefab (string name, float direction)
	{
		var bullet = Prefab (name);
		var body = bullet.AddComponent<Rigidbody2D> ();
		// With gravity scale 0, Move adds only accumulated force, so the copied velocity holds:
		// about 0.093 across and 0.043 down per frame at 1/60 s.
		body.gravityScale = 0f;
		body.velocity = new Vector2 (5.6f * direction, -2.6f);
		var shot = Make ("Bullet", bullet, tag: "Bullet");
		shot.AddComponent<Animator> ();
		Box<BoxCollider2D> (shot, 0.3f, 0.3f, true);
		return bullet;
	}

	static void LevelCreatorScene ()
	{
		var creator = Make ("Main Camera", tag: "MainCamera").AddComponent<LevelCreator> ();
		// Block 0 sits at (-17.85, 0); each later one at x -17.85 + 2.38 i, y 5, so index 5 lands
		// at -5.95 with 0.025 between neighbours. These are active objects with no colliders.
		creator.Blocks = new[] { "Block", "MetallBlock", "Triangle", "Block4", "IceBlockL", "IceBlockR" }
			.Select ((name, i) => Make (name, null, i == 0 ? -17.85f : -17.85f + 2.38f * i, i == 0 ? 0f : 5f)).ToArray ();
		foreach (var block in creator.Blocks)
			block.AddComponent<SpriteRenderer> ().size = new Vector2 (2.355f, 0.885f);
	}
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Runs the example's scenes and commands from a fresh start.</summary>
static class Play
{
	public static void Reset ()
	{
		// Every static that the scenes read is put back, since values left by one test would leak
		// into the next.
		PlayerPrefs.DeleteAll ();
		Social.Active = null;
		Time.time = 0f;
		Time.timeScale = 1f;
		Input.acceleration = new Vector3 ();
		CrossPlatformInputManager.SetAxis ("Horizontal", 0f);
		Scenes.Register (false);
	}

	public static void Start (int scene, params string[] commands)
	{
		Reset ();
		Load (scene, commands);
	}

	/// <summary>The game scene with the instruction already seen.</summary>
	public static void Game (params string[] commands)
	{
		Reset ();
		PlayerPrefs.SetInt ("Instruction", 0);
		Load (2, commands);
	}

	public static void Load (int scene, params string[] commands)
	{
		Host.Load (scene);
		Run (commands);
	}

	public static void Run (params string[] commands)
	{
		foreach (var command in commands)
			Program.Run (command);
	}

	/// <summary>What the commands print.</summary>
	public static string Output (params string[] commands)
	{
		var previous = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			Run (commands);
		} finally {
			// Restored in finally, so a failing command does not leave the console writing into
			// the capture.
			Console.SetOut (previous);
		}
		return output.ToString ();
	}

	/// <summary>
	/// Names come in Host.Objects order and include only enabled Canvas components on active
	/// objects.
	/// </summary>
	public static string[] Canvases () => Host.Objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Canvas> ())
		.Where (c => c != null && c.enabled).Select (c => c.gameObject.name).ToArray ();

	public static T Find<T> () where T : Component => Host.Find<T> ();

	/// <summary>
	/// The implicit conversion to Vector2 drops z.
	/// </summary>
	public static Vector2 Player => Find<PlayerScript> ().transform.position;

	public static Transform Camera => GameObject.FindGameObjectWithTag ("MainCamera").transform;

	public static GameObject Spawn (GameObject prefab, float x, float y) => (GameObject)UnityEngine.Object.Instantiate (prefab, new Vector2 (x, y), Quaternion.identity);

	/// <summary>
	/// First throws when no object has the name.
	/// </summary>
	public static GameObject Named (string name) => Host.Objects.First (o => o.name == name);
}

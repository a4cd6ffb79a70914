using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The host: registers the scenes, loads scene 0 and runs frames of 1/60 s while it reads commands from
/// standard input, one a line, until the input ends.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register (args.Contains ("creator"));
		Host.Load (0);
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	static float Number (string word) => float.Parse (word, CultureInfo.InvariantCulture);

	public static void Run (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// An empty or all-space line splits into no words, so FirstOrDefault gives null and the
		// null case skips it.
		switch (words.FirstOrDefault ()) {
		case "wait":
			// Seconds become whole frames of FrameTime: "wait 1" runs 60 steps, "wait 0.5" runs
			// 30, and less than half a frame rounds to 0 and runs none.
			for (int i = (int)Math.Round (Number (words [1]) / Host.FrameTime); i > 0; i--)
				Host.Step ();
			break;
		case "tap":
			Input.mouseDown = true;
			break;
		case "key":
			Input.down.Add (Enum.Parse<KeyCode> (words [1]));
			if (words.Length > 2)
				Input.held.Add (Enum.Parse<KeyCode> (words [2]));
			break;
		case "tilt":
			Input.acceleration = new Vector3 (Number (words [1]), 0f, 0f);
			break;
		case "axis":
			CrossPlatformInputManager.SetAxis (words [1], Number (words [2]));
			break;
		case "button":
			CrossPlatformInputManager.SetButtonDown (words [1]);
			break;
		case "click":
			Click (words);
			break;
		case "show":
			Show ();
			break;
		case null:
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	// What a UI button does: calls the method on the active component of that type.
	static void Click (string[] words)
	{
		var target = Host.Find (words [1]);
		// Host.Find gives the first enabled component of that type name on an active object, or
		// null; a null component or an unknown public method both end in the message below.
		var method = target?.GetType ().GetMethod (words [2]);
		if (method == null) {
			Console.WriteLine ("nothing to click: " + words [1] + "." + words [2]);
			return;
		}
		try {
			// A fourth word becomes the method's single int argument, so "click T M 2" calls M(2);
			// Invoke wraps what the method throws, so the handler prints the inner exception.
			method.Invoke (target, words.Length > 3 ? new object[] { int.Parse (words [3]) } : null);
		} catch (Exception e) {
			Console.WriteLine (e.InnerException?.GetType ().Name + ": " + e.InnerException?.Message);
		}
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + Host.Scene);
		foreach (var canvas in Host.Objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Canvas> ()).Where (c => c != null && c.enabled))
			Console.WriteLine ("  canvas " + canvas.gameObject.name + ": " + string.Join (" | ", canvas.gameObject.GetComponentsInChildren<Text> ().Select (t => t.gameObject.name + " \"" + t.text + "\"")));
		Console.WriteLine ("  prefs: " + string.Join (", ", PlayerPrefs.values.Select (p => p.Key + " " + p.Value)));
		if (Host.Scene != 2 || Host.Scenes.Count < 3)
			return;
		var player = Host.Find ("PlayerScript");
		Console.WriteLine ("  camera y " + GameObject.FindGameObjectWithTag ("MainCamera").transform.position.y.ToString ("0.00", CultureInfo.InvariantCulture)
			+ ", player " + (player != null ? ((Vector2)player.transform.position).ToString () : "none")
			+ ", levels at y " + string.Join (" ", GameObject.FindGameObjectsWithTag ("Level").Select (l => l.transform.position.y.ToString ("0.00", CultureInfo.InvariantCulture)))
			+ ", broken blocks " + Host.Objects.Count (o => o.layer == 9 && o.activeInHierarchy)
			+ ", enemies " + GameObject.FindGameObjectsWithTag ("Enemy").Length + ", diamonds " + GameObject.FindGameObjectsWithTag ("Diamond").Length);
	}
}

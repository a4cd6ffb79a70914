// Stand-in for the Unity engine's value types, statics and plain components that the game's scripts call;
// the engine itself is not on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>
	/// Engine value types, statics and components cut down to plain fields and one-line members, so
	/// the game's scripts and the tests can run without Unity.
	/// </summary>
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0f);

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);

		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);

		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);

		public override string ToString () => FormattableString.Invariant ($"({x:0.00}, {y:0.00})");
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion ();
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
	}

	/// <summary>deltaTime, Invoke and WaitForSeconds follow timeScale; the host's frames are 1/60 s of real time.</summary>
	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	public enum KeyCode { A, D, E, Q, S, W, Space, Escape, LeftShift }

	/// <summary>The host sets acceleration and presses; a press is down for the next frame.</summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static bool mouseDown;
		public static readonly HashSet<KeyCode> down = new HashSet<KeyCode> (), held = new HashSet<KeyCode> ();

		/// <summary>
		/// Only button 0 can ever report a press in this stub; Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;

		public static bool GetKeyDown (KeyCode key) => down.Contains (key);

		public static bool GetKey (KeyCode key) => down.Contains (key) || held.Contains (key);

		internal static void EndFrame ()
		{
			mouseDown = false;
			down.Clear ();
			held.Clear ();
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int> ();

		public static int GetInt (string key) => values.TryGetValue (key, out var v) ? v : 0;

		public static void SetInt (string key, int value) => values [key] = value;

		public static void DeleteAll () => values.Clear ();
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// Load reads from disk and throws when the file is missing, whereas Unity's Resources.Load
	/// returns null for a missing asset.
	/// </summary>
	public static class Resources
	{
		/// <summary>Reads Resources/NAME.xml beside the assembly.</summary>
		public static Object Load (string path) => new TextAsset {
			name = path,
			text = File.ReadAllText (Path.Combine (Path.GetDirectoryName (typeof(Resources).Assembly.Location), "Resources", path + ".xml"))
		};
	}

	public static class Application
	{
		public static void LoadLevel (int index) => Host.pendingLevel = index;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public class Sprite : Object
	{
		public Sprite (string name) => this.name = name;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Vector2 size;

		public Bounds bounds => new Bounds { size = size };
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) => bools [name] = value;
	}

	public class ParticleSystem : Component
	{
		public int maxParticles;
	}

	public class Canvas : Behaviour
	{
	}

	public class Random
	{
	}

	public class AndroidJNI
	{
	}

	public class AndroidJNIHelper
	{
	}

	public class AndroidJavaObject
	{
	}

	public class AndroidJavaClass
	{
	}

	/// <summary>Forwards to the active platform, which PlayGamesPlatform.Activate sets.</summary>
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }

		/// <summary>
		/// With Active unset, localUser and ReportScore throw here; Unity falls back to its default
		/// local platform.
		/// </summary>
		public static ILocalUser localUser => Active.localUser;

		public static void ReportScore (long score, string board, Action<bool> callback) => Active.ReportScore (score, board, callback);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore (long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color32 color = new Color32 (255, 255, 255, 255);
	}

	public class Button : Behaviour
	{
		public Image image => GetComponent<Image> ();
	}
}

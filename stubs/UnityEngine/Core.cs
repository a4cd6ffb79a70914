// Stand-in for the Unity engine's object model and frame loop: the engine itself is not on this machine,
// so the game's scripts run on this plain version. Host is the part the host example drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		public static Object Instantiate (Object original) => Host.Clone ((GameObject)original, ((GameObject)original).transform.position);

		/// <summary>
		/// The rotation is ignored here, and the clone keeps the original's name; Unity applies the
		/// rotation and appends "(Clone)".
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) => Host.Clone ((GameObject)original, position);

		public static void Destroy (Object o)
		{
			if (o != null)
				Host.destroyQueue.Add (o);
		}

		internal Object Copy () => (Object)MemberwiseClone ();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public Transform transform => (Transform)components [0];

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only sets the flag; Unity also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;

		public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T[] GetComponentsInChildren<T> () where T : class => components.OfType<T> ()
			.Concat (transform.children.Where (c => c.gameObject.activeSelf).SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();

		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();

		/// <summary>
		/// An undefined tag gives an empty array here, and FindGameObjectWithTag null, where Unity
		/// throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => Host.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		internal Transform _parent;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 position {
			// No parent rotation or scale enters the world position here, unlike Unity.
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}

		// Keeps the world position, as Unity's parent setter does.
		public Transform parent {
			get => _parent;
			set {
				var p = position;
				_parent?.children.Remove (this);
				_parent = value;
				_parent?.children.Add (this);
				position = p;
			}
		}

		/// <summary>
		/// Adds the raw vector; Unity's default moves along the object's rotated axes.
		/// </summary>
		public void Translate (Vector3 translation) => localPosition += translation;

		public void Rotate (float x, float y, float z) => eulerAngles += new Vector3 (x, y, z);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time) => Host.invokes.Add ((this, methodName, Time.time + time));

		/// <summary>
		/// Any yield but WaitForSeconds waits no time, so a routine started in Start or Update
		/// resumes in the same Step; Unity waits for the next frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => Host.Resume (this, routine);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	/// <summary>What the host program does in Unity's place: the scenes by build index and the frame loop.</summary>
	public static class Host
	{
		public const float FrameTime = 1f / 60f;
		public static readonly List<Action> Scenes = new List<Action> ();
		public static int Scene;
		public static IReadOnlyList<GameObject> Objects => objects;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroyQueue = new List<Object> ();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		static List<(MonoBehaviour owner, IEnumerator routine, float time)> coroutines = new List<(MonoBehaviour, IEnumerator, float)> ();
		internal static int? pendingLevel;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		public static void Load (int index)
		{
			foreach (var o in objects)
				o.destroyed = true;
			objects = new List<GameObject> ();
			invokes.Clear ();
			coroutines.Clear ();
			destroyQueue.Clear ();
			Physics2D.contacts.Clear ();
			pendingLevel = null;
			Scene = index;
			Scenes [index] ();
		}

		/// <summary>One frame: Start for new behaviours, a physics step, Update, due Invokes and coroutines, destroys, then a pending LoadLevel.</summary>
		public static void Step ()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> fresh;
			// Awake and OnEnable, which Unity sends before Start, are never called here.
			while ((fresh = Behaviours ().Where (b => !b.started).ToList ()).Count > 0)
				foreach (var b in fresh) {
					b.started = true;
					Call (b, "Start");
				}
			// Physics steps once per frame with deltaTime, not on Unity's fixed step; FixedUpdate
			// and LateUpdate are never sent.
			Physics2D.Step (Time.deltaTime);
			foreach (var b in Behaviours ())
				Call (b, "Update");
			foreach (var i in invokes.Where (i => i.time <= Time.time).OrderBy (i => i.time).ToList ()) {
				invokes.Remove (i);
				if (i.target.gameObject.activeInHierarchy)
					Call (i.target, i.method);
			}
			foreach (var c in coroutines.Where (c => c.time <= Time.time).ToList ()) {
				coroutines.Remove (c);
				if (c.owner.gameObject.activeInHierarchy)
					Resume (c.owner, c.routine);
			}
			foreach (var o in destroyQueue.ToList ())
				Remove (o);
			destroyQueue.Clear ();
			Input.EndFrame ();
			if (pendingLevel is int level)
				Load (level);
		}

		/// <summary>The enabled component of this type name on an active object, as a UI button would reach it.</summary>
		public static Component Find (string typeName) => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components)
			.FirstOrDefault (c => c.GetType ().Name == typeName && (!(c is Behaviour b) || b.enabled));

		public static T Find<T> () where T : Component => (T)Find (typeof(T).Name);

		static IEnumerable<MonoBehaviour> Behaviours () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<MonoBehaviour> ()
			.Where (b => b.enabled).ToList ();

		internal static void Resume (MonoBehaviour owner, IEnumerator routine)
		{
			if (Guard (routine.MoveNext))
				coroutines.Add ((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}

		/// <summary>Calls a message by name, private ones included, as Unity does; a script's exception is printed and the loop goes on.</summary>
		internal static void Call (Component target, string name, object argument = null)
		{
			var key = (target.GetType (), name);
			if (!methods.TryGetValue (key, out var method))
				methods [key] = method = key.Item1.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				Guard (() => {
					method.Invoke (target, method.GetParameters ().Length == 0 ? null : new[] { argument });
					return true;
				});
		}

		static bool Guard (Func<bool> action)
		{
			try {
				return action ();
			} catch (Exception e) {
				var inner = e is TargetInvocationException t ? t.InnerException : e;
				Console.WriteLine (inner.GetType ().Name + ": " + inner.Message + "\n" + inner.StackTrace?.Split ('\n') [0].Trim ());
				return false;
			}
		}

		static void Remove (Object o)
		{
			if (o is GameObject g) {
				g.transform.parent = null;
				foreach (var t in Tree (g))
					t.gameObject.destroyed = true;
				objects.RemoveAll (x => x.destroyed);
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
			}
			o.destroyed = true;
		}

		static IEnumerable<Transform> Tree (GameObject g) => new[] { g.transform }.Concat (g.transform.children.SelectMany (c => Tree (c.gameObject)));

		/// <summary>Instantiate: clones the tree with its components and field values; references into the tree point at the clones.</summary>
		internal static GameObject Clone (GameObject original, Vector3 position)
		{
			var map = new Dictionary<Object, Object> ();
			var root = CloneObject (original, map);
			foreach (var c in map.Values.OfType<Component> ())
				for (var type = c.GetType (); type != typeof(Object); type = type.BaseType)
					foreach (var f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue (c) is Object v && map.TryGetValue (v, out var clone))
							f.SetValue (c, clone);
					}
			// Always active here; Unity's clone of an inactive object stays inactive.
			root.activeSelf = true;
			root.transform._parent = null;
			root.transform.position = position;
			return root;
		}

		static GameObject CloneObject (GameObject original, Dictionary<Object, Object> map)
		{
			// All fields, private ones too, are copied shallowly, sharing lists and arrays with
			// the original; Unity copies only serialized fields.
			var g = (GameObject)original.Copy ();
			map [original] = g;
			g.components = new List<Component> ();
			foreach (var c in original.components) {
				var copy = (Component)c.Copy ();
				copy.gameObject = g;
				if (copy is MonoBehaviour m)
					m.started = false;
				if (copy is Animator a)
					a.bools = new Dictionary<string, bool> (a.bools);
				g.components.Add (copy);
				map [c] = copy;
			}
			g.transform.children = new List<Transform> ();
			objects.Add (g);
			foreach (var child in original.transform.children) {
				var cg = CloneObject (child.gameObject, map);
				g.transform.children.Add (cg.transform);
			}
			return g;
		}
	}
}

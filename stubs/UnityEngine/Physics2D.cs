// Stand-in for Unity's 2D physics, plain: axis-aligned boxes and circles at the object's position plus offset
// (rotation and scale ignored), gravity, push-out of solid colliders, and the contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public struct LayerMask
	{
		public int value;

		public static implicit operator int (LayerMask mask) => mask.value;

		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public bool isTrigger;

		internal Vector2 center => (Vector2)transform.position + offset;

		internal virtual Vector2 half => new Vector2 ();

		internal Rigidbody2D body {
			get {
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D> () is Rigidbody2D b)
						return b;
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;

		internal override Vector2 half => size * 0.5f;
	}

	/// <summary>Here a polygon is a box.</summary>
	public class PolygonCollider2D : BoxCollider2D
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 half => new Vector2 (radius, radius);
	}

	public class Collision2D
	{
		/// <summary>
		/// Only gameObject is set; Unity's Collision2D also gives the colliders, contact points and
		/// relative velocity.
		/// </summary>
		public GameObject gameObject { get; internal set; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		Vector2 _force;

		public void AddForce (Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse)
				velocity = velocity + force * (1f / mass);
			else
				_force = _force + force;
		}

		internal void Move (float dt)
		{
			velocity = velocity + (new Vector2 (0f, -9.81f * gravityScale) + _force * (1f / mass)) * dt;
			_force = new Vector2 ();
			transform.position = transform.position + (Vector3)(velocity * dt);
		}
	}

	public static class Physics2D
	{
		const float Touch = 0.01f;
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>A collider on a layer in the mask that overlaps the circle.</summary>
		public static Collider2D OverlapCircle (Vector2 point, float radius, LayerMask layerMask) =>
			Colliders ().FirstOrDefault (c => (layerMask.value & 1 << c.gameObject.layer) != 0 && Distance (c, point, radius) < 0f);

		static IEnumerable<Collider2D> Colliders () => Host.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<Collider2D> ();

		// How far apart the collider and a circle are: negative when they overlap.
		static float Distance (Collider2D c, Vector2 point, float radius)
		{
			var d = new Vector2 (Math.Abs (point.x - c.center.x), Math.Abs (point.y - c.center.y));
			if (c is CircleCollider2D circle)
				return (float)Math.Sqrt (d.x * d.x + d.y * d.y) - circle.radius - radius;
			var dx = Math.Max (d.x - c.half.x, 0f);
			var dy = Math.Max (d.y - c.half.y, 0f);
			return (float)Math.Sqrt (dx * dx + dy * dy) - radius;
		}

		// Boxes' overlap along each axis: positive on both when they overlap.
		static Vector2 Overlap (Collider2D a, Collider2D b) =>
			new Vector2 (a.half.x + b.half.x - Math.Abs (a.center.x - b.center.x), a.half.y + b.half.y - Math.Abs (a.center.y - b.center.y));

		static bool Touching (Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D ca)
				return Distance (b, a.center, ca.radius) < Touch;
			if (b is CircleCollider2D cb)
				return Distance (a, b.center, cb.radius) < Touch;
			var o = Overlap (a, b);
			return o.x > -Touch && o.y > -Touch;
		}

		static Transform Root (Collider2D c)
		{
			var t = c.transform;
			while (t.parent != null)
				t = t.parent;
			return t;
		}

		/// <summary>Bodies fall and move, are pushed out of solid colliders along the shallower axis, then the contact messages go out.</summary>
		internal static void Step (float dt)
		{
			var colliders = Colliders ().ToList ();
			var roots = colliders.ToDictionary (c => c, Root);
			foreach (var body in Host.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<Rigidbody2D> ().ToList ()) {
				body.Move (dt);
				foreach (var own in colliders.Where (c => !c.isTrigger && c.body == body))
					foreach (var other in colliders.Where (c => !c.isTrigger && roots [c] != roots [own])) {
						var o = Overlap (own, other);
						if (o.x <= 0f || o.y <= 0f || !Touching (own, other))
							continue;
						if (o.y <= o.x) {
							// The stepped body alone is moved out and loses its speed on that
							// axis, whatever the masses, where Unity's solver weighs both bodies.
							body.transform.position = body.transform.position + new Vector3 (0f, own.center.y < other.center.y ? -o.y : o.y, 0f);
							body.velocity.y = 0f;
						} else {
							body.transform.position = body.transform.position + new Vector3 (own.center.x < other.center.x ? -o.x : o.x, 0f, 0f);
							body.velocity.x = 0f;
						}
					}
			}
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					var a = colliders [i];
					var b = colliders [j];
					// Any two touching colliders get messages here, even with no Rigidbody2D on
					// either; Unity needs a body on at least one.
					if (roots [a] != roots [b] && Touching (a, b))
						now.Add ((a, b));
				}
			foreach (var pair in now)
				Send (pair, contacts.Contains (pair) ? "Stay2D" : "Enter2D");
			foreach (var pair in contacts.Where (p => !now.Contains (p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy))
				Send (pair, "Exit2D");
			contacts = now;
		}

		// A message goes to the collider's object and, when it differs, to the object holding its Rigidbody2D.
		static void Send ((Collider2D a, Collider2D b) pair, string phase)
		{
			var trigger = pair.a.isTrigger || pair.b.isTrigger;
			foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) }) {
				object argument = trigger ? other : new Collision2D { gameObject = other.gameObject };
				var targets = new List<GameObject> { self.gameObject };
				var body = self.body;
				if (body != null && body.gameObject != self.gameObject)
					targets.Add (body.gameObject);
				foreach (var target in targets)
					foreach (var script in target.components.OfType<MonoBehaviour> ().ToList ())
						Host.Call (script, (trigger ? "OnTrigger" : "OnCollision") + phase, argument);
			}
		}
	}
}

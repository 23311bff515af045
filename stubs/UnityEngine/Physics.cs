// Stand-in for the Unity engine's 2D physics: rigidbodies moved by velocity and gravity, axis-aligned box colliders,
// trigger enter/exit for boxes that overlap or touch, raycasts and the layer matrix. Plain, only what is called.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public bool isKinematic;
		public bool fixedAngle;

		public void AddForce (Vector2 force) { velocity += force / mass; }

		public void AddTorque (float torque) { angularVelocity += torque / mass; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds (transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		public override Bounds bounds {
			get {
				Vector3 scale = transform.lossyScale;
				Vector3 s = Vector3.Scale (scale, size);
				return new Bounds (transform.position + Vector3.Scale (scale, offset), new Vector3 (Mathf.Abs (s.x), Mathf.Abs (s.y), 0));
			}
		}
	}

	public class HingeJoint2D : Component
	{
		public Vector2 anchor;
		public Vector2 connectedAnchor;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;

		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;

		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }

		// Knows the engine's built-in layers and numbers the project's own from 8 on first use.
		public static int NameToLayer (string layerName)
		{
			if (!names.Contains (layerName))
				names.Add (layerName);
			return names.IndexOf (layerName);
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0, -9.81f);
		static readonly HashSet<int> ignored = new HashSet<int> ();
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>> ();

		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true)
		{
			foreach (int key in new[] { layer1 * 32 + layer2, layer2 * 32 + layer1 })
				if (ignore)
					ignored.Add (key);
				else
					ignored.Remove (key);
		}

		public static bool GetIgnoreLayerCollision (int layer1, int layer2) { return ignored.Contains (layer1 * 32 + layer2); }

		internal static Collider2D[] Colliders ()
		{
			return Engine.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components)
				.OfType<Collider2D> ().Where (c => c.enabled && !c.destroyed).ToArray ();
		}

		// Boxes within the engine's contact offset of each other, 0.01 a shape, count as touching.
		internal static bool Touch (Bounds a, Bounds b)
		{
			const float eps = 0.02f;
			return a.min.x <= b.max.x + eps && b.min.x <= a.max.x + eps && a.min.y <= b.max.y + eps && b.min.y <= a.max.y + eps;
		}

		internal static void Step (float dt)
		{
			foreach (Rigidbody2D body in Engine.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components).OfType<Rigidbody2D> ().ToArray ())
				if (!body.isKinematic) {
					body.velocity += gravity * body.gravityScale * dt;
					body.transform.position += (Vector3)(body.velocity * dt);
					if (!body.fixedAngle)
						body.transform.eulerAngles += new Vector3 (0, 0, body.angularVelocity * dt);
				}
			Collider2D[] colliders = Colliders ();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>> ();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					if (a.gameObject != b.gameObject && !GetIgnoreLayerCollision (a.gameObject.layer, b.gameObject.layer) && Touch (a.bounds, b.bounds))
						now.Add (a.id < b.id ? Tuple.Create (a, b) : Tuple.Create (b, a));
				}
			HashSet<Tuple<Collider2D, Collider2D>> before = touching;
			touching = now;
			// Ended contacts first, then new ones. An exit only for boxes that moved apart or stopped meeting,
			// not for a collider disabled, deactivated or destroyed.
			foreach (Tuple<Collider2D, Collider2D> pair in before.Where (p => !now.Contains (p) && colliders.Contains (p.Item1) && colliders.Contains (p.Item2)).ToArray ()) {
				Tell (pair.Item1, "OnTriggerExit2D", pair.Item2);
				Tell (pair.Item2, "OnTriggerExit2D", pair.Item1);
			}
			foreach (Tuple<Collider2D, Collider2D> pair in now.Where (p => !before.Contains (p)).ToArray ()) {
				Tell (pair.Item1, "OnTriggerEnter2D", pair.Item2);
				Tell (pair.Item2, "OnTriggerEnter2D", pair.Item1);
			}
		}

		// Trigger messages go to every script on the collider's object, disabled ones too, as in the engine.
		static void Tell (Collider2D self, string message, Collider2D other)
		{
			if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour> ().ToArray ()) {
				Engine.Begin (b);
				Engine.Send (b, message, other);
			}
		}

		// The nearest box on the ray; a ray that starts inside a box hits it at distance 0.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
		{
			RaycastHit2D best = new RaycastHit2D { distance = float.PositiveInfinity };
			foreach (Collider2D c in Colliders ()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				float near = 0f, far = distance;
				if (!Slab (origin.x, direction.x, b.min.x, b.max.x, ref near, ref far) || !Slab (origin.y, direction.y, b.min.y, b.max.y, ref near, ref far))
					continue;
				if (near < best.distance)
					best = new RaycastHit2D { collider = c, distance = near };
			}
			return best.collider != null ? best : new RaycastHit2D ();
		}

		static bool Slab (float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Mathf.Abs (d) < 1e-7f)
				return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max (near, Math.Min (t1, t2));
			far = Math.Min (far, Math.Max (t1, t2));
			return near <= far;
		}
	}
}

// Stand-in for Unity's physics (UnityEngine.Physics, colliders, CharacterController, Rigidbody):
// spheres and axis-aligned boxes, trigger enter/stay/exit for objects that carry a
// CharacterController or Rigidbody, standing on solid boxes, overlap and ray queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal Vector3 worldCenter { get { return transform.position + center; } }

		internal virtual float DistanceTo (Vector3 p) { return Vector3.Distance (p, worldCenter); }

		internal virtual bool Overlaps (Vector3 p, float radius) { return DistanceTo (p) <= radius; }

		internal virtual float? RayHit (Ray ray) { return null; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override bool Overlaps (Vector3 p, float r) { return DistanceTo (p) <= r + radius; }

		internal override float? RayHit (Ray ray)
		{
			Vector3 oc = ray.origin - worldCenter;
			float b = Vector3.Dot (oc, ray.direction), c = Vector3.Dot (oc, oc) - radius * radius, disc = b * b - c;
			if (disc < 0)
				return null;
			float t = -b - (float)Math.Sqrt (disc);
			return t >= 0 ? t : (float?)null;
		}
	}

	/// <summary>An axis-aligned box; a solid one is ground to stand on.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);

		internal float top { get { return worldCenter.y + size.y / 2; } }

		internal bool ContainsXZ (Vector3 p)
		{
			Vector3 c = worldCenter;
			return Math.Abs (p.x - c.x) <= size.x / 2 && Math.Abs (p.z - c.z) <= size.z / 2;
		}

		internal override float DistanceTo (Vector3 p)
		{
			Vector3 c = worldCenter, q = new Vector3 (
				Mathf.Clamp (p.x, c.x - size.x / 2, c.x + size.x / 2),
				Mathf.Clamp (p.y, c.y - size.y / 2, c.y + size.y / 2),
				Mathf.Clamp (p.z, c.z - size.z / 2, c.z + size.z / 2));
			return Vector3.Distance (p, q);
		}

		internal override float? RayHit (Ray ray)
		{
			Vector3 c = worldCenter;
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (d [i]) < 1e-6f) {
					if (o [i] < lo [i] || o [i] > hi [i])
						return null;
					continue;
				}
				float t1 = (lo [i] - o [i]) / d [i], t2 = (hi [i] - o [i]) / d [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			// A ray that starts inside the box hits it at distance 0, while Unity's raycasts never
			// report a collider that contains their origin.
			return near <= far ? near : (float?)null;
		}
	}

	/// <summary>
	/// An empty marker that only makes its object a moving body for the trigger checks in Step;
	/// unlike Unity's Rigidbody, nothing here gives it velocity or gravity.
	/// </summary>
	public class Rigidbody : Component { }

	public class ControllerColliderHit
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	/// <summary>Its position is the feet; it stands on the highest solid box under it within a step.</summary>
	public class CharacterController : SphereCollider
	{
		public float stepOffset = 0.3f;
		public bool isGrounded;

		/// <summary>
		/// Only box tops stop this motion: sideways it passes through every collider and it returns
		/// nothing, while Unity's Move is blocked by colliders and returns CollisionFlags.
		/// </summary>
		public void Move (Vector3 motion)
		{
			float oldY = transform.position.y;
			Vector3 p = transform.position + motion;
			BoxCollider ground = null;
			foreach (BoxCollider box in Physics.Active ().OfType<BoxCollider> ()) {
				if (box.isTrigger || box.gameObject == gameObject || !box.ContainsXZ (p))
					continue;
				float top = box.top;
				if (top <= oldY + stepOffset && top >= p.y && (ground == null || top > ground.top))
					ground = box;
			}
			isGrounded = ground != null;
			if (isGrounded)
				p.y = ground.top;
			transform.position = p;
			if (isGrounded)
				gameObject.SendMessage ("OnControllerColliderHit", new ControllerColliderHit { collider = ground }, SendMessageOptions.DontRequireReceiver);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		internal static IEnumerable<Collider> Active ()
		{
			return Host.SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<Collider> ().Where (c => c.enabled && c.alive);
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			return Active ().Where (c => c.Overlaps (position, radius)).ToArray ();
		}

		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			float best = float.MaxValue;
			foreach (Collider c in Active ()) {
				float? t = c.RayHit (ray);
				if (t.HasValue && t.Value < best) {
					best = t.Value;
					hit = new RaycastHit { collider = c, distance = best };
				}
			}
			return hit.collider != null;
		}

		/// <summary>One physics step: trigger messages to both sides for each moving body and trigger.</summary>
		internal static void Step ()
		{
			List<Collider> all = Active ().ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			// Only trigger messages exist here, never the collision ones, and a trigger on a
			// Rigidbody does not fire against a plain collider, as it would in Unity.
			foreach (Collider body in all.Where (c => c.GetComponent<CharacterController> () != null || c.GetComponent<Rigidbody> () != null)) {
				foreach (Collider trigger in all) {
					if (trigger.isTrigger && trigger.gameObject != body.gameObject && Touch (body, trigger))
						now.Add ((body, trigger));
				}
			}
			foreach (var pair in now)
				Send (pair, touching.Contains (pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where (p => !now.Contains (p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy))
				Send (pair, "OnTriggerExit");
			touching = now;
		}

		internal static void Reset () { touching.Clear (); }

		static bool Touch (Collider body, Collider trigger)
		{
			float r = body is SphereCollider ? ((SphereCollider)body).radius : 0;
			return trigger.Overlaps (body.worldCenter, r);
		}

		static void Send ((Collider, Collider) pair, string message)
		{
			if (pair.Item1 && pair.Item2)
				pair.Item1.gameObject.SendMessage (message, pair.Item2, SendMessageOptions.DontRequireReceiver);
			if (pair.Item1 && pair.Item2)
				pair.Item2.gameObject.SendMessage (message, pair.Item1, SendMessageOptions.DontRequireReceiver);
		}
	}
}

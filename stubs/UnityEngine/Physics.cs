// Stands in for Unity 4's physics: colliders, CharacterController, Rigidbody, raycasts and trigger messages.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public class ControllerColliderHit
	{
		public Vector3 moveDirection { get; internal set; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		public Bounds bounds { get { Vector3 c, e; World(out c, out e); return new Bounds(c, e * 2f); } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r) return r;
				}
				return null;
			}
		}

		// Local half size of the shape before scale and rotation.
		internal virtual Vector3 Half() { return Vector3.zero; }

		// World axis-aligned box: centre and extents.
		internal virtual void World(out Vector3 c, out Vector3 e)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale, h = Half();
			h = new Vector3(Mathf.Abs(h.x * s.x), Mathf.Abs(h.y * s.y), Mathf.Abs(h.z * s.z));
			Quaternion r = t.rotation;
			Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
			c = t.TransformPoint(center);
			e = new Vector3(Mathf.Abs(ax.x) * h.x + Mathf.Abs(ay.x) * h.y + Mathf.Abs(az.x) * h.z,
				Mathf.Abs(ax.y) * h.x + Mathf.Abs(ay.y) * h.y + Mathf.Abs(az.y) * h.z,
				Mathf.Abs(ax.z) * h.x + Mathf.Abs(ay.z) * h.y + Mathf.Abs(az.z) * h.z);
		}

		// Ray (unit direction) against the world box; a ray starting inside does not hit, as in Unity.
		internal virtual bool Hit(Vector3 o, Vector3 d, out float dist, out Vector3 normal)
		{
			Vector3 c, e;
			World(out c, out e);
			float[] oa = { o.x - c.x, o.y - c.y, o.z - c.z }, da = { d.x, d.y, d.z }, ea = { e.x, e.y, e.z };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			normal = Vector3.zero;
			dist = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(da[i]) < 1e-8f)
				{
					if (Mathf.Abs(oa[i]) > ea[i]) return false;
					continue;
				}
				float t1 = (-ea[i] - oa[i]) / da[i], t2 = (ea[i] - oa[i]) / da[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
			}
			if (tmin > tmax || tmin < 0f) return false;
			float sign = da[axis] > 0f ? -1f : 1f;
			normal = axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
			dist = tmin;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Half() { return size * 0.5f; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override void World(out Vector3 c, out Vector3 e)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			c = transform.TransformPoint(center);
			e = new Vector3(r, r, r);
		}

		internal override bool Hit(Vector3 o, Vector3 d, out float dist, out Vector3 normal)
		{
			Vector3 c, e;
			World(out c, out e);
			Vector3 oc = o - c;
			float b = Vector3.Dot(oc, d), q = Vector3.Dot(oc, oc) - e.x * e.x, disc = b * b - q;
			dist = -b - Mathf.Sqrt(Mathf.Max(disc, 0f));
			normal = Vector3.zero;
			if (q < 0f || disc < 0f || dist < 0f) return false;
			normal = (o + d * dist - c) / e.x;
			return true;
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		/// <summary>
		/// Rays and overlaps treat the capsule as this bounding box, unlike Unity, which tests the
		/// rounded capsule shape.
		/// </summary>
		internal override Vector3 Half() { return Physics.CapsuleHalf(radius, height, direction); }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public CollisionFlags collisionFlags;

		public bool isGrounded { get { return (collisionFlags & CollisionFlags.Below) != 0; } }

		/// <summary>
		/// A box here as well, where Unity uses an upright capsule.
		/// </summary>
		internal override Vector3 Half() { return Physics.CapsuleHalf(radius, height, 1); }

		// As in Unity the capsule stays upright whatever the rotation, offset by center in world space.
		internal override void World(out Vector3 c, out Vector3 e)
		{
			Vector3 s = transform.lossyScale, h = Half();
			c = transform.position + center;
			e = new Vector3(Mathf.Abs(h.x * s.x), Mathf.Abs(h.y * s.y), Mathf.Abs(h.z * s.z));
		}

		// Moves by motion; walls are ignored, a solid collider's top met on the way down stops the fall.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 c, e;
			World(out c, out e);
			float oldBottom = c.y - e.y;
			transform.position += motion;
			collisionFlags = CollisionFlags.None;
			// Upward moves skip every check and never report Above, unlike Unity, which stops the
			// controller at a ceiling and sets CollidedAbove.
			if (motion.y > 0f) return collisionFlags;
			World(out c, out e);
			float bottom = c.y - e.y, top = float.NegativeInfinity;
			foreach (Collider o in Physics.Live())
			{
				if (o.isTrigger || o.gameObject == gameObject) continue;
				Vector3 oc, oe;
				o.World(out oc, out oe);
				float ot = oc.y + oe.y;
				if (Mathf.Abs(oc.x - c.x) < oe.x + e.x && Mathf.Abs(oc.z - c.z) < oe.z + e.z
					&& ot >= bottom - 0.001f && ot <= oldBottom + 0.01f && ot > top)
					top = ot;
			}
			if (top == float.NegativeInfinity) return collisionFlags;
			transform.position += new Vector3(0f, top - bottom, 0f);
			collisionFlags = CollisionFlags.Below;
			// Only moveDirection is set, and one message is sent per landing. In Unity the hit
			// also gives the collider, point and normal of each contact.
			ControllerColliderHit hit = new ControllerColliderHit();
			hit.moveDirection = motion.normalized;
			gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			return collisionFlags;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		Vector3 acceleration;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: acceleration += force / mass; break;
				case ForceMode.Acceleration: acceleration += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		/// <summary>
		/// This integrates once per engine update on Time.deltaTime and passes through colliders.
		/// Unity instead steps at a fixed timestep and resolves contacts.
		/// </summary>
		internal override void EngineUpdate()
		{
			float dt = Time.deltaTime;
			if (!isKinematic)
			{
				velocity += (acceleration + (useGravity ? new Vector3(0f, -9.81f, 0f) : Vector3.zero)) * dt;
				transform.position += velocity * dt;
			}
			acceleration = Vector3.zero;
		}
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new PairComparer());

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool any = false;
			foreach (Collider c in Live())
			{
				float dist;
				Vector3 n;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Hit(origin, d, out dist, out n) || dist > maxDistance) continue;
				if (any && dist >= hitInfo.distance) continue;
				any = true;
				hitInfo.collider = c;
				hitInfo.distance = dist;
				hitInfo.normal = n;
				hitInfo.point = origin + d * dist;
			}
			return any;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Live())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Touches(position, radius, c)) found.Add(c);
			return found.ToArray();
		}

		// One physics step: OnTriggerEnter/Stay/Exit for trigger pairs where one side has a Rigidbody or is a CharacterController.
		internal static void Simulate()
		{
			List<Collider> all = Live();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>(new PairComparer());
			List<(Collider, Collider)> order = new List<(Collider, Collider)>();
			Rigidbody[] bodies = all.ConvertAll(c => c.attachedRigidbody).ToArray();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (ra != null && ra == rb) continue;
					if (ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)) continue;
					if (Overlap(a, b) && now.Add((a, b))) order.Add((a, b));
				}
			List<(string, Collider, Collider)> messages = new List<(string, Collider, Collider)>();
			foreach ((Collider, Collider) p in order)
				messages.Add((touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", p.Item1, p.Item2));
			foreach ((Collider, Collider) p in touching)
				if (!now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2))
					messages.Add(("OnTriggerExit", p.Item1, p.Item2));
			touching = now;
			foreach ((string, Collider, Collider) m in messages)
			{
				Send(m.Item1, m.Item2, m.Item3);
				Send(m.Item1, m.Item3, m.Item2);
			}
		}

		static void Send(string message, Collider to, Collider other)
		{
			if (!to) return;
			to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = to.attachedRigidbody;
			if (r && r.gameObject != to.gameObject) r.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}

		// Enabled colliders on active objects.
		internal static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled) list.Add(c);
			return list;
		}

		internal static Vector3 CapsuleHalf(float radius, float height, int direction)
		{
			float h = Mathf.Max(height * 0.5f, radius);
			return new Vector3(direction == 0 ? h : radius, direction == 1 ? h : radius, direction == 2 ? h : radius);
		}

		static bool Touches(Vector3 p, float r, Collider col)
		{
			Vector3 c, e;
			col.World(out c, out e);
			if (col is SphereCollider) return (p - c).magnitude <= r + e.x;
			float dx = Mathf.Max(Mathf.Abs(p.x - c.x) - e.x, 0f), dy = Mathf.Max(Mathf.Abs(p.y - c.y) - e.y, 0f), dz = Mathf.Max(Mathf.Abs(p.z - c.z) - e.z, 0f);
			return dx * dx + dy * dy + dz * dz <= r * r;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca, ea, cb, eb;
			a.World(out ca, out ea);
			b.World(out cb, out eb);
			if (a is SphereCollider) return Touches(ca, ea.x, b);
			if (b is SphereCollider) return Touches(cb, eb.x, a);
			return Mathf.Abs(ca.x - cb.x) <= ea.x + eb.x && Mathf.Abs(ca.y - cb.y) <= ea.y + eb.y && Mathf.Abs(ca.z - cb.z) <= ea.z + eb.z;
		}

		// Unordered pair of colliders by reference.
		class PairComparer : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) x, (Collider, Collider) y)
			{
				return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2) || ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1);
			}

			public int GetHashCode((Collider, Collider) p)
			{
				return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
			}
		}
	}
}

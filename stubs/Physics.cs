// Stand-in for the Unity engine: box colliders, rigid bodies, ray casts and the trigger and
// collision messages that the game's scripts use. It is not Unity and has no real physics solver;
// it only lets the game's code run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// An axis-aligned box of size times the world scale around its transform.
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		Vector3 Min { get { return transform.position - Half; } }
		Vector3 Max { get { return transform.position + Half; } }

		Vector3 Half
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f;
			}
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}

		internal bool Contains(Vector3 p)
		{
			Vector3 a = Min, b = Max;
			return a.x <= p.x && p.x <= b.x && a.y <= p.y && p.y <= b.y && a.z <= p.z && p.z <= b.z;
		}

		// The distance along the ray at which it enters the box, or -1.
		internal float Enter(Vector3 origin, Vector3 direction)
		{
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { Min.x, Min.y, Min.z }, hi = { Max.x, Max.y, Max.z };
			float near = 0f, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1f;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1f;
		}
	}

	// Mass 1. A body that is not kinematic moves by its velocity each step and falls under gravity.
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			velocity += force * Time.deltaTime;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public struct ContactPoint
	{
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> Enabled()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject o in Engine.objects.ToArray())
			{
				foreach (Collider c in o.GetComponents<Collider>())
				{
					if (c.enabled) found.Add(c);
				}
			}
			return found;
		}

		// The nearest enabled collider the ray enters within maxDistance; a collider that holds the
		// origin is passed over.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			direction = direction / direction.magnitude;
			foreach (Collider c in Enabled())
			{
				if (c.Contains(origin)) continue;
				float distance = c.Enter(origin, direction);
				if (distance >= 0f && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
				{
					hitInfo = new RaycastHit { collider = c, distance = distance };
				}
			}
			return hitInfo.collider != null;
		}

		// Moves the bodies, then sends OnTriggerEnter and OnCollisionEnter for each pair that began
		// to overlap.
		internal static void Step()
		{
			List<Collider> colliders = Enabled();
			foreach (GameObject o in Engine.objects.ToArray())
			{
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body == null || body.isKinematic) continue;
				if (Rests(body, colliders))
				{
					body.velocity = Vector3.zero;
					continue;
				}
				if (body.useGravity) body.velocity += gravity * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
			}

			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !a.Alive || !b.Alive || !a.Overlaps(b)) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
						Engine.SendToObject(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Engine.SendToObject(a.gameObject, "OnCollisionEnter", Hit(b));
						Engine.SendToObject(b.gameObject, "OnCollisionEnter", Hit(a));
					}
				}
			}
			touching = now;
		}

		static Collision Hit(Collider other)
		{
			return new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { otherCollider = other } } };
		}

		// A body stops while one of its colliders overlaps a solid collider of an object with no body.
		static bool Rests(Rigidbody body, List<Collider> colliders)
		{
			foreach (Collider own in body.GetComponentsInChildren<Collider>())
			{
				if (!own.enabled || own.isTrigger) continue;
				foreach (Collider c in colliders)
				{
					if (!c.isTrigger && c.GetComponent<Rigidbody>() == null && c.gameObject != own.gameObject && own.Overlaps(c)) return true;
				}
			}
			return false;
		}
	}
}

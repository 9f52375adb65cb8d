// Stand-in for the Unity 4 engine (UnityEngine): Physics queries and step, layers, RaycastHit. Plain shapes, no solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		class Contact
		{
			public Collider a, b;
			public bool trigger;
			public Vector3 n, p;
		}

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static Dictionary<long, Contact> s_contacts = new Dictionary<long, Contact>();

		// Enabled colliders of the running scene.
		internal static List<Collider> Colliders()
		{
			List<Collider> l = new List<Collider>();
			foreach (GameObject go in Engine.AllGameObjects())
				if (go.IsLive)
					foreach (Collider c in go.GetComponents<Collider>())
						if (c.enabled)
							l.Add(c);
			return l;
		}

		static bool InMask(Collider c, int mask)
		{
			return (mask & 1 << c.gameObject.layer) != 0;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			Shape s = new Shape { a = position, b = position, r = radius };
			Vector3 n, p;
			float d;
			List<Collider> l = new List<Collider>();
			foreach (Collider c in Colliders())
				if (InMask(c, layerMask) && Shape.Touch(s, c.Shape, 0f, out n, out d, out p))
					l.Add(c);
			return l.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo);
		}

		// Nearest hit, triggers included; the default mask leaves out "Ignore Raycast".
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = ~4)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized, n;
			float t;
			foreach (Collider c in Colliders())
				if (InMask(c, layerMask) && c.Shape.Ray(origin, d, out t, out n) && t <= distance)
				{
					distance = t;
					hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
				}
			return hitInfo.collider != null;
		}

		internal static void Step(float dt)
		{
			List<Collider> cols = Colliders();
			foreach (GameObject go in Engine.AllGameObjects())
				if (go.IsLive)
					foreach (Rigidbody r in go.GetComponents<Rigidbody>())
						r.Step(dt, cols);

			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb)
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Triggers need a body or a controller on one side; collisions a moving body.
					if (trigger ? ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)
						: (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic))
						continue;
					Contact c = new Contact { a = a, b = b, trigger = trigger };
					float d;
					if (Shape.Touch(a.Shape, b.Shape, 0.01f, out c.n, out d, out c.p))
						now[Key(a, b)] = c;
				}
			Dictionary<long, Contact> old = s_contacts;
			s_contacts = now;
			foreach (KeyValuePair<long, Contact> k in now)
				Send(k.Value, old.ContainsKey(k.Key) ? "Stay" : "Enter");
			foreach (KeyValuePair<long, Contact> k in old)
				if (!now.ContainsKey(k.Key) && k.Value.a != null && k.Value.b != null)
					Send(k.Value, "Exit");
		}

		static long Key(Collider a, Collider b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? x << 32 | y : y << 32 | x;
		}

		static void Send(Contact c, string phase)
		{
			if (c.trigger)
			{
				Tell(c.a, "OnTrigger" + phase, c.b);
				Tell(c.b, "OnTrigger" + phase, c.a);
			}
			else
			{
				bool exit = phase == "Exit";
				Tell(c.a, "OnCollision" + phase, new Collision(c.b, c.a, c.n, c.p, exit));
				Tell(c.b, "OnCollision" + phase, new Collision(c.a, c.b, -c.n, c.p, exit));
			}
		}

		static void Tell(Collider c, string message, object arg)
		{
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = c.attachedRigidbody;
			if (r != null && r.gameObject != c.gameObject)
				r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset()
		{
			s_contacts.Clear();
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		/// <summary>
		/// These hit details are fixed in this stub. Unity fills them from the mesh when the hit
		/// collider is a MeshCollider.
		/// </summary>
		public Vector3 barycentricCoordinate { get { return Vector3.zero; } }
		public Vector2 lightmapCoord { get { return Vector2.zero; } }
		public Vector2 textureCoord { get { return Vector2.zero; } }
		public Vector2 textureCoord2 { get { return Vector2.zero; } }
		public int triangleIndex { get { return -1; } }
	}

	public struct LayerMask
	{
		// Unity's built-in layers, then the ones the scripts name.
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "HitCollider", "Char", "Projectile" };

		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int value)
		{
			return new LayerMask { value = value };
		}

		/// <summary>
		/// Only names in the table above resolve. Unity reads the project's layer settings, so a
		/// layer named there but missing here gives -1 in this stub.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			return layerName == null ? -1 : Array.IndexOf(s_names, layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string s in layerNames)
				if (NameToLayer(s) >= 0)
					m |= 1 << NameToLayer(s);
			return m;
		}
	}
}

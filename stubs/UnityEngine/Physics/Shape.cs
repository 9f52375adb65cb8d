// Stand-in for the Unity 4 engine (UnityEngine): collider shapes in world space and their tests.

namespace UnityEngine
{
	// A segment with a radius (sphere, capsule) or an oriented box (centre a, axes x/y/z, half extents e).
	internal struct Shape
	{
		public bool box;
		public Vector3 a, b, x, y, z, e;
		public float r;

		public static Shape Capsule(Transform t, Vector3 center, float radius, float height, int dir)
		{
			Vector3 s = Abs(t.lossyScale);
			float k = Mathf.Max(s[(dir + 1) % 3], s[(dir + 2) % 3]), r = radius * k, h = Mathf.Max(0f, height * s[dir] * 0.5f - r);
			Vector3 c = t.TransformPoint(center), u = t.rotation * (dir == 0 ? Vector3.right : dir == 1 ? Vector3.up : Vector3.forward) * h;
			return new Shape { a = c - u, b = c + u, r = r };
		}

		public static Shape Box(Transform t, Vector3 center, Vector3 size)
		{
			Quaternion q = t.rotation;
			return new Shape { box = true, a = t.TransformPoint(center), x = q * Vector3.right, y = q * Vector3.up, z = q * Vector3.forward, e = Vector3.Scale(size * 0.5f, Abs(t.lossyScale)) };
		}

		static Vector3 Abs(Vector3 v)
		{
			return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
		}

		Vector3 Axis(int i)
		{
			return i == 0 ? x : i == 1 ? y : z;
		}

		float Extent(Vector3 l)
		{
			return e.x * Mathf.Abs(Vector3.Dot(x, l)) + e.y * Mathf.Abs(Vector3.Dot(y, l)) + e.z * Mathf.Abs(Vector3.Dot(z, l));
		}

		public Bounds Bounds
		{
			get
			{
				Bounds bb = new Bounds();
				if (box)
					bb = new Bounds(a, 2f * new Vector3(Extent(Vector3.right), Extent(Vector3.up), Extent(Vector3.forward)));
				else
					bb.SetMinMax(Vector3.Min(a, b) - Vector3.one * r, Vector3.Max(a, b) + Vector3.one * r);
				return bb;
			}
		}

		// The point of the box, or of the segment, closest to p.
		public Vector3 Closest(Vector3 p)
		{
			if (!box)
				return Seg(a, b, p);
			Vector3 d = p - a, c = a;
			for (int i = 0; i < 3; i++)
				c += Axis(i) * Mathf.Clamp(Vector3.Dot(d, Axis(i)), -e[i], e[i]);
			return c;
		}

		static Vector3 Seg(Vector3 a, Vector3 b, Vector3 p)
		{
			Vector3 d = b - a;
			float l = d.sqrMagnitude;
			return l < 1e-10f ? a : a + d * Mathf.Clamp01(Vector3.Dot(p - a, d) / l);
		}

		static void SegSeg(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
		{
			Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r), s = 0f, t = 0f;
			if (a < 1e-10f)
				t = e < 1e-10f ? 0f : Mathf.Clamp01(f / e);
			else
			{
				float c = Vector3.Dot(d1, r);
				if (e < 1e-10f)
					s = Mathf.Clamp01(-c / a);
				else
				{
					float b = Vector3.Dot(d1, d2), den = a * e - b * b;
					s = den > 1e-10f ? Mathf.Clamp01((b * f - c * e) / den) : 0f;
					t = (b * s + f) / e;
					if (t < 0f)
					{
						t = 0f;
						s = Mathf.Clamp01(-c / a);
					}
					else if (t > 1f)
					{
						t = 1f;
						s = Mathf.Clamp01((b - c) / a);
					}
				}
			}
			c1 = p1 + d1 * s;
			c2 = p2 + d2 * t;
		}

		// Whether s and o overlap (or lie within margin); n pushes s out of o by depth; p is a contact point.
		public static bool Touch(Shape s, Shape o, float margin, out Vector3 n, out float depth, out Vector3 p)
		{
			if (s.box && o.box)
			{
				Vector3 d = s.a - o.a;
				depth = float.MaxValue;
				n = Vector3.up;
				for (int i = 0; i < 15; i++)
				{
					Vector3 l = i < 3 ? s.Axis(i) : i < 6 ? o.Axis(i - 3) : Vector3.Cross(s.Axis((i - 6) / 3), o.Axis(i % 3));
					float m = l.magnitude;
					if (m < 1e-4f)
						continue;
					l /= m;
					float dl = Vector3.Dot(d, l), v = s.Extent(l) + o.Extent(l) - Mathf.Abs(dl);
					if (v < depth)
					{
						depth = v;
						n = dl < 0f ? -l : l;
					}
				}
				p = o.Closest(s.a);
			}
			else if (s.box)
			{
				bool t = Touch(o, s, margin, out n, out depth, out p);
				n = -n;
				return t;
			}
			else if (o.box)
			{
				Vector3 c = (s.a + s.b) * 0.5f;
				// Four rounds of alternating closest-point steps only approximate the segment
				// point nearest the box, whereas Unity's physics finds the capsule-box closest
				// points exactly, so depth and normal here can drift slightly for tilted capsules.
				for (int i = 0; i < 4; i++)
					c = Seg(s.a, s.b, o.Closest(c));
				p = o.Closest(c);
				float dist = (c - p).magnitude;
				if (dist > 1e-5f)
				{
					n = (c - p) / dist;
					depth = s.r - dist;
				}
				else
				{
					// Inside the box: out through the nearest face.
					int k = 0;
					float best = float.MaxValue;
					for (int i = 0; i < 3; i++)
					{
						float l = Vector3.Dot(c - o.a, o.Axis(i)), f = o.e[i] - Mathf.Abs(l);
						if (f < best)
						{
							best = f;
							k = i;
						}
					}
					n = Vector3.Dot(c - o.a, o.Axis(k)) < 0f ? -o.Axis(k) : o.Axis(k);
					depth = best + s.r;
					p = c + n * best;
				}
			}
			else
			{
				Vector3 c;
				SegSeg(s.a, s.b, o.a, o.b, out c, out p);
				float dist = (c - p).magnitude;
				n = dist > 1e-5f ? (c - p) / dist : Vector3.up;
				depth = s.r + o.r - dist;
				p += n * o.r;
			}
			return depth >= -margin;
		}

		// Distance t along the unit direction d to where the ray enters the shape; a ray starting inside misses.
		public bool Ray(Vector3 o, Vector3 d, out float t, out Vector3 n)
		{
			n = Vector3.zero;
			if (box)
			{
				float t1 = float.MaxValue;
				t = float.MinValue;
				for (int i = 0; i < 3; i++)
				{
					Vector3 ax = Axis(i);
					float lo = Vector3.Dot(o - a, ax), ld = Vector3.Dot(d, ax);
					if (Mathf.Abs(ld) < 1e-8f)
					{
						if (Mathf.Abs(lo) > e[i])
							return false;
						continue;
					}
					float u = (-e[i] - lo) / ld, v = (e[i] - lo) / ld;
					if (u > v)
					{
						float w = u;
						u = v;
						v = w;
					}
					if (u > t)
					{
						t = u;
						n = ld > 0f ? -ax : ax;
					}
					t1 = Mathf.Min(t1, v);
				}
				return t >= 0f && t <= t1;
			}
			t = float.MaxValue;
			if ((Closest(o) - o).sqrMagnitude <= r * r)
				return false;
			Sphere(o, d, a, ref t);
			Sphere(o, d, b, ref t);
			Vector3 ba = b - a, oa = o - a;
			float baba = Vector3.Dot(ba, ba), bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa), k2 = baba - bard * bard;
			if (k2 > 1e-8f)
			{
				float k1 = baba * Vector3.Dot(oa, d) - baoa * bard, k0 = baba * Vector3.Dot(oa, oa) - baoa * baoa - r * r * baba, h = k1 * k1 - k2 * k0;
				if (h >= 0f)
				{
					float u = (-k1 - Mathf.Sqrt(h)) / k2, w = baoa + u * bard;
					if (u >= 0f && w > 0f && w < baba && u < t)
						t = u;
				}
			}
			Vector3 p = o + d * t;
			n = (p - Closest(p)).normalized;
			return t < float.MaxValue;
		}

		void Sphere(Vector3 o, Vector3 d, Vector3 c, ref float t)
		{
			Vector3 oc = o - c;
			float q = Vector3.Dot(oc, d), h = q * q - oc.sqrMagnitude + r * r;
			if (h >= 0f && -q - Mathf.Sqrt(h) >= 0f)
				t = Mathf.Min(t, -q - Mathf.Sqrt(h));
		}
	}
}

// Stand-in for the Unity 4 engine (UnityEngine): rotation quaternion with Unity semantics.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x; this.y = y; this.z = z; this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			if (axis.sqrMagnitude == 0f)
				return identity;
			double h = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		// Unity order: Z first, then X, then Y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			// A zero forward quietly gives identity here, whereas Unity also logs a message that
			// the viewing vector is zero.
			if (f.sqrMagnitude == 0f)
				return identity;
			Vector3 r = Vector3.Cross(up, f).normalized;
			if (r.sqrMagnitude == 0f)
				return FromToRotation(Vector3.forward, f);
			Vector3 u = Vector3.Cross(f, r);
			// Rotation matrix with columns r, u, f.
			float t = r.x + u.y + f.z, s;
			if (t > 0f)
			{
				s = (float)Math.Sqrt(t + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4f);
			}
			if (r.x > u.y && r.x > f.z)
			{
				s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
				return new Quaternion(s / 4f, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
				return new Quaternion((u.x + r.y) / s, s / 4f, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
			return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4f, (r.y - u.x) / s);
		}

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 axis = Vector3.Cross(from, to);
			if (axis.sqrMagnitude < 1e-10f)
			{
				if (Vector3.Dot(from, to) >= 0f)
					return identity;
				axis = Vector3.Cross(from, Math.Abs(from.x) < 0.9f ? Vector3.right : Vector3.up);
			}
			return AngleAxis(Vector3.Angle(from, to), axis);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static float Angle(Quaternion a, Quaternion b) => (float)Math.Acos(Math.Min(Math.Abs(Dot(a, b)), 1f)) * 2f * Mathf.Rad2Deg;

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => SlerpUnclamped(a, b, Mathf.Clamp01(t));

		static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			float d = Dot(a, b);
			if (d < 0f)
			{
				d = -d;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			float wa = 1f - t, wb = t;
			if (d < 0.9995f)
			{
				double th = Math.Acos(d), s = Math.Sin(th);
				wa = (float)(Math.Sin((1f - t) * th) / s);
				wb = (float)(Math.Sin(t * th) / s);
			}
			Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float n = (float)Math.Sqrt(Dot(q, q));
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegrees)
		{
			float angle = Angle(from, to);
			return angle == 0f ? to : SlerpUnclamped(from, to, Math.Min(1f, maxDegrees / angle));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

		public override bool Equals(object o) => o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w;
		public override int GetHashCode() => HashCode.Combine(x, y, z, w);
		public override string ToString() => "(" + Vector3.F1(x) + ", " + Vector3.F1(y) + ", " + Vector3.F1(z) + ", " + Vector3.F1(w) + ")";
	}
}

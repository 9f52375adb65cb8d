// Stand-in for the Unity 4 engine (UnityEngine): 3D vector with Unity semantics.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);

		/// <summary>
		/// Read-only in this stub, unlike Unity's Vector3 indexer, which also has a setter.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : i == 2 ? z : throw new IndexOutOfRangeException();

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector3 normalized => Normalize(this);

		public void Set(float nx, float ny, float nz)
		{
			x = nx; y = ny; z = nz;
		}

		public void Normalize()
		{
			this = Normalize(this);
		}

		public static Vector3 Normalize(Vector3 v)
		{
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		public static float Angle(Vector3 from, Vector3 to)
		{
			return (float)Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector3 ClampMagnitude(Vector3 v, float max)
		{
			return v.sqrMagnitude > max * max ? v.normalized * max : v;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDelta || m == 0f ? target : current + d / m * maxDelta;
		}

		// Turns the direction by up to maxRadians and moves the length by up to maxMagnitude.
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadians, float maxMagnitude)
		{
			float cm = current.magnitude, tm = target.magnitude;
			if (cm < 1e-5f || tm < 1e-5f)
				return MoveTowards(current, target, maxMagnitude);
			float angle = Angle(current, target) * Mathf.Deg2Rad;
			float t = angle > 0f ? Math.Min(1f, maxRadians / angle) : 1f;
			return TurnDir(current / cm, target / tm, angle * t) * Mathf.MoveTowards(cm, tm, maxMagnitude);
		}

		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float am = a.magnitude, bm = b.magnitude;
			if (am < 1e-5f || bm < 1e-5f)
				return Lerp(a, b, t);
			return TurnDir(a / am, b / bm, Angle(a, b) * Mathf.Deg2Rad * t) * (am + (bm - am) * t);
		}

		// Unit vector a turned towards unit vector b by the given radians.
		static Vector3 TurnDir(Vector3 a, Vector3 b, float radians)
		{
			Vector3 axis = Cross(a, b);
			if (axis.sqrMagnitude < 1e-10f)
			{
				if (Dot(a, b) > 0f)
					return b;
				axis = Cross(a, Math.Abs(a.x) < 0.9f ? right : up);
			}
			return Quaternion.AngleAxis(radians * Mathf.Rad2Deg, axis) * a;
		}

		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime, k = omega * deltaTime;
			float e = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
			Vector3 change = ClampMagnitude(current - target, maxSpeed * smoothTime);
			Vector3 goal = target;
			target = current - change;
			Vector3 temp = (velocity + change * omega) * deltaTime;
			velocity = (velocity - temp * omega) * e;
			Vector3 result = target + (change + temp) * e;
			if (Dot(goal - current, result - goal) > 0f)
			{
				result = goal;
				velocity = zero;
			}
			return result;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => "(" + F1(x) + ", " + F1(y) + ", " + F1(z) + ")";

		// One decimal, and no "-0.0" (Unity's runtime prints "0.0").
		internal static string F1(float f)
		{
			string s = f.ToString("F1", CultureInfo.InvariantCulture);
			return s == "-0.0" ? "0.0" : s;
		}
	}
}

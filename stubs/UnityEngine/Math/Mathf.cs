// Stand-in for the Unity 4 engine (UnityEngine): float math helpers with Unity semantics.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Epsilon = float.Epsilon;

		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float MoveTowards(float cur, float target, float maxDelta) => Math.Abs(target - cur) <= maxDelta ? target : cur + Math.Sign(target - cur) * maxDelta;
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Tan(float f) => (float)Math.Tan(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Log(float f) => (float)Math.Log(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		// System.Math.Round: halves go to the even number, as in Unity.
		public static float Round(float f) => (float)Math.Round(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);

		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
		}
	}
}

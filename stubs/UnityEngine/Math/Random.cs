// Stand-in for the Unity 4 engine (UnityEngine): random numbers (int Range excludes max).
using System;

namespace UnityEngine
{
	public static class Random
	{
		/// <summary>
		/// System-chosen seed that cannot be set, unlike Unity's Random.seed; sequences cannot be
		/// replayed.
		/// </summary>
		static System.Random s_rng = new System.Random();

		// 0..1, both ends included.
		public static float value => s_rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);

		public static float Range(float min, float max) => min + (max - min) * value;

		public static int Range(int min, int max)
		{
			if (min < max)
				return s_rng.Next(min, max);
			return min > max ? min - s_rng.Next(0, min - max) : min;
		}

		public static Quaternion rotationUniform
		{
			get
			{
				double u = s_rng.NextDouble(), a = s_rng.NextDouble() * 2 * Math.PI, b = s_rng.NextDouble() * 2 * Math.PI;
				double p = Math.Sqrt(1 - u), q = Math.Sqrt(u);
				return new Quaternion((float)(p * Math.Sin(a)), (float)(p * Math.Cos(a)), (float)(q * Math.Sin(b)), (float)(q * Math.Cos(b)));
			}
		}
	}
}

// Stand-in for the Unity 4 engine (UnityEngine): keyframed curve, Hermite between keys, clamped outside.
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		Keyframe[] m_keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_keys = (Keyframe[])keys.Clone();
			Array.Sort(m_keys, (p, q) => p.time.CompareTo(q.time));
		}

		public float Evaluate(float t)
		{
			int n = m_keys.Length;
			if (n == 0)
				return 0f;
			if (t <= m_keys[0].time)
				return m_keys[0].value;
			if (t >= m_keys[n - 1].time)
				return m_keys[n - 1].value;
			int i = 1;
			while (m_keys[i].time < t)
				i++;
			Keyframe a = m_keys[i - 1], b = m_keys[i];
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
				return a.value;
			float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
				+ (3f * s2 - 2f * s3) * b.value + (s3 - s2) * dt * b.inTangent;
		}

		public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
		{
			float k = (v1 - v0) / (t1 - t0);
			return new AnimationCurve(new Keyframe(t0, v0, k, k), new Keyframe(t1, v1, k, k));
		}
	}
}

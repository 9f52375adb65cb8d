// Stand-in for the Unity 4 engine (UnityEngine): renderers, lights, particles and gizmos. Plain state, draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		List<Vector3> m_positions = new List<Vector3>();

		public float startWidth { get; private set; }
		public float endWidth { get; private set; }
		public int positionCount { get { return m_positions.Count; } }

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetVertexCount(int count)
		{
			while (m_positions.Count < count)
				m_positions.Add(Vector3.zero);
			m_positions.RemoveRange(count, m_positions.Count - count);
		}

		public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
		public Vector3 GetPosition(int index) { return m_positions[index]; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
	}

	public class Projector : Behaviour
	{
	}

	// plays from the first IsAlive check, as if on creation; alive for `duration` seconds unless it loops
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop;
		float m_start = float.NaN;

		public bool IsAlive(bool withChildren = true)
		{
			if (withChildren)
			{
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
				{
					if (p.IsAlive(false))
						return true;
				}
				return false;
			}
			if (float.IsNaN(m_start))
				m_start = Time.time;
			// A looping system counts as alive forever, and otherwise this is only a timer; Unity
			// also counts a system as alive while particles emitted before the end of its duration
			// still live.
			return loop || Time.time - m_start < duration;
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}

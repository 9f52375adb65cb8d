/*
 * Draws wire shapes with Debug.DrawLine: a sphere as three axis-aligned circles that last one
 * frame, and a three-axis cross that lasts the given duration.
 */
using UnityEngine;

namespace Util
{
	public class DebugDraw
	{
		// XY, XZ, YZ の三つの円
		public static void DrawSphere(Vector3 center, float radius, Color color)
		{
			const int DIV = 16;
			for (int i = 0; i < DIV; i++)
			{
				// Segment i runs from 2πi/16 to 2π(i+1)/16, so i 0 covers 0 to 22.5 degrees and i
				// 15 ends at 2π, closing each circle.
				float a0 = Mathf.PI * 2 * i / DIV;
				float a1 = Mathf.PI * 2 * (i + 1) / DIV;
				Vector2 p0 = new Vector2(Mathf.Cos(a0), Mathf.Sin(a0)) * radius;
				Vector2 p1 = new Vector2(Mathf.Cos(a1), Mathf.Sin(a1)) * radius;
				Debug.DrawLine(center + new Vector3(p0.x, p0.y, 0), center + new Vector3(p1.x, p1.y, 0), color);
				Debug.DrawLine(center + new Vector3(p0.x, 0, p0.y), center + new Vector3(p1.x, 0, p1.y), color);
				Debug.DrawLine(center + new Vector3(0, p0.x, p0.y), center + new Vector3(0, p1.x, p1.y), color);
			}
		}

		public static void DrawCross(Vector3 pos, float size, Color color, float duration)
		{
			// size is the whole length of each arm: size 1 draws from -0.5 to +0.5 around pos.
			float h = size * 0.5f;
			Debug.DrawLine(pos - Vector3.right * h, pos + Vector3.right * h, color, duration);
			Debug.DrawLine(pos - Vector3.up * h, pos + Vector3.up * h, color, duration);
			Debug.DrawLine(pos - Vector3.forward * h, pos + Vector3.forward * h, color, duration);
		}
	}
}

// Stand-in for the Unity 4 engine (UnityEngine): axis-aligned box.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 size => extents * 2f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			extents = (max - min) * 0.5f;
			center = min + extents;
		}

		public bool Intersects(Bounds o)
		{
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}

		// Squared distance from p to the box, 0 inside.
		public float SqrDistance(Vector3 p) => (Vector3.Max(min, Vector3.Min(max, p)) - p).sqrMagnitude;
	}
}

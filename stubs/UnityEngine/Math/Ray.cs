// Stand-in for the Unity 4 engine (UnityEngine): a ray with a normalized direction.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}
}

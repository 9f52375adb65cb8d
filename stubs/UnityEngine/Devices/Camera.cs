// Stand-in for the Unity 4 engine (UnityEngine): screen and camera. Fixed screen size, pinhole projection.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		// first enabled camera of an active GameObject tagged "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.AllGameObjects())
				{
					if (!go.activeInHierarchy || go.tag != "MainCamera")
						continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		// screen pixels, origin bottom-left; the ray starts on the near plane
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (position.x / Screen.width * 2f - 1f) * t * Screen.width / Screen.height;
			float y = (position.y / Screen.height * 2f - 1f) * t;
			Vector3 dir = transform.TransformDirection(new Vector3(x, y, 1f));
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
	}
}

// Stand-in for the Unity 4 engine (UnityEngine): NavMeshAgent without a mesh; the path is the straight line.

namespace UnityEngine
{
	public enum NavMeshPathStatus
	{
		PathComplete,
		PathPartial,
		PathInvalid
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, radius = 0.5f;
		public bool updatePosition = true, updateRotation = true;
		Vector3 m_destination;
		bool m_hasPath;

		public Vector3 destination { get { return m_destination; } set { m_destination = value; m_hasPath = true; } }
		public bool hasPath { get { return m_hasPath; } }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		// Level offset to the destination (the agent walks on the ground).
		Vector3 Offset()
		{
			Vector3 d = m_destination - transform.position;
			d.y = 0f;
			return d;
		}

		public Vector3 velocity
		{
			get { return m_hasPath && Offset().magnitude > stoppingDistance ? Offset().normalized * speed : Vector3.zero; }
		}

		void Update()
		{
			Vector3 v = velocity;
			if (updatePosition)
				transform.position += Vector3.ClampMagnitude(v * Time.deltaTime, Offset().magnitude);
			if (updateRotation && v.sqrMagnitude > 0f)
				transform.rotation = Quaternion.LookRotation(v);
		}
	}
}

// Stand-in for the Unity 4 engine (UnityEngine): colliders and the character controller. Shapes from the transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Shape Shape { get { return new Shape { a = transform.position, b = transform.position }; } }

		public Bounds bounds { get { return Shape.Bounds; } }
		public virtual Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal override Shape Shape { get { return Shape.Box(transform, center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Shape Shape { get { return Shape.Capsule(transform, center, radius, 0f, 1); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;

		internal override Shape Shape { get { return Shape.Capsule(transform, center, radius, height, direction); } }
	}

	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		CollisionFlags m_flags;

		internal override Shape Shape { get { return Shape.Capsule(transform, center, radius, height, 1); } }

		// A character controller is its own physics actor: only a body on its own object is attached.
		public override Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool isGrounded { get { return (m_flags & CollisionFlags.Below) != 0; } }

		// Moves, then pushes out of the solid colliders it overlaps (not its own hierarchy's) and reports each.
		public CollisionFlags Move(Vector3 motion)
		{
			// The whole motion is applied at once and overlaps are pushed out afterwards, so a
			// long step can pass through a thin collider, unlike Unity, which sweeps the capsule
			// along the motion.
			Transform t = transform;
			t.position += motion;
			m_flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			foreach (Collider c in Physics.Colliders())
			{
				Vector3 n, p;
				float d;
				if (c.isTrigger || Own(c.transform) || !Shape.Touch(Shape, c.Shape, 0.01f, out n, out d, out p))
					continue;
				if (d > 0f)
					t.position += n * d;
				m_flags |= n.y > 0.5f ? CollisionFlags.Below : n.y < -0.5f ? CollisionFlags.Above : CollisionFlags.Sides;
				hits.Add(new ControllerColliderHit { collider = c, point = p, normal = n, moveDirection = motion.normalized, moveLength = motion.magnitude });
			}
			foreach (ControllerColliderHit h in hits)
				SendMessage("OnControllerColliderHit", h, SendMessageOptions.DontRequireReceiver);
			return m_flags;
		}

		bool Own(Transform c)
		{
			for (; c != null; c = c.parent)
				if (c == transform)
					return true;
			return false;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public float moveLength;

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center, size = Vector2.one;
	}
}

// Stand-in for the Unity 4 engine (UnityEngine): Rigidbody moved each physics step, Collision, ContactPoint.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange = 5
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool useGravity = true, isKinematic;
		// Pending forces (as acceleration and velocity change) and moves, used by the next step.
		Vector3 m_acc, m_dv, m_tacc, m_dw, m_pos;
		Quaternion m_rot;
		bool m_movePos, m_moveRot;
		internal Vector3 m_hitVelocity;

		public Quaternion rotation { get { return transform.rotation; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			Add(force, mode, ref m_acc, ref m_dv);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			// Torque here is only divided by mass, like a force. Unity divides it by the body's
			// inertia tensor, so spin rates differ.
			Add(torque, mode, ref m_tacc, ref m_dw);
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			AddTorque(transform.TransformDirection(torque), mode);
		}

		void Add(Vector3 v, ForceMode mode, ref Vector3 acc, ref Vector3 dv)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
				v /= mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
				acc += v;
			else
				dv += v;
		}

		// Away from the point shifted down by upwardsModifier, fading to nothing at radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			float f = explosionRadius > 0f ? 1f - d.magnitude / explosionRadius : 1f;
			if (f > 0f)
				AddForce(d.normalized * explosionForce * f, mode);
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Vector3.Cross(angularVelocity, worldPoint - transform.position);
		}

		public void MovePosition(Vector3 position)
		{
			m_pos = position;
			m_movePos = true;
		}

		public void MoveRotation(Quaternion rot)
		{
			m_rot = rot;
			m_moveRot = true;
		}

		internal void Step(float dt, List<Collider> cols)
		{
			Transform t = transform;
			if (isKinematic)
			{
				// A kinematic body moves only by MovePosition/MoveRotation; its velocity is that move.
				velocity = m_movePos ? (m_pos - t.position) / dt : Vector3.zero;
				angularVelocity = Vector3.zero;
				if (m_moveRot)
				{
					Quaternion q = m_rot * Quaternion.Inverse(t.rotation);
					Vector3 v = new Vector3(q.x, q.y, q.z) * (q.w < 0f ? -1f : 1f);
					float s = v.magnitude;
					if (s > 1e-6f)
						angularVelocity = v / s * (2f * Mathf.Atan2(s, Mathf.Abs(q.w)) / dt);
				}
			}
			else
			{
				velocity += m_dv + (m_acc + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
				// Unlike Unity, where angular drag is 0.05 by default, this stub applies no drag
				// of any kind, so speed and spin never decay.
				angularVelocity += m_dw + m_tacc * dt;
			}
			if (m_movePos)
				t.position = m_pos;
			if (m_moveRot)
				t.rotation = m_rot;
			m_acc = m_dv = m_tacc = m_dw = Vector3.zero;
			m_movePos = m_moveRot = false;
			m_hitVelocity = velocity;
			if (isKinematic)
				return;
			t.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f)
				t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * t.rotation;
			// Rest on colliders without a moving body: out of the overlap, losing the velocity into it.
			foreach (Collider c in cols)
				if (!c.isTrigger && c.attachedRigidbody == this)
					foreach (Collider s in cols)
					{
						Vector3 n, p;
						float d;
						Rigidbody o = s.attachedRigidbody;
						// Only static and kinematic colliders push this body out. Two moving
						// bodies pass through each other here, where Unity would resolve the
						// contact.
						if (!s.isTrigger && (o == null || o.isKinematic) && Shape.Touch(c.Shape, s.Shape, 0f, out n, out d, out p) && d > 0f)
						{
							t.position += n * d;
							velocity -= n * Mathf.Min(0f, Vector3.Dot(velocity, n));
						}
					}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;

		internal Collision(Collider other, Collider self, Vector3 normal, Vector3 point, bool exit)
		{
			collider = other;
			relativeVelocity = Velocity(self) - Velocity(other);
			contacts = exit ? new ContactPoint[0] : new ContactPoint[] { new ContactPoint { point = point, normal = normal } };
		}

		static Vector3 Velocity(Collider c)
		{
			Rigidbody r = c.attachedRigidbody;
			return r != null ? r.m_hitVelocity : Vector3.zero;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}
}

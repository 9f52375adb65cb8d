// Stand-in for the Unity 4 engine (UnityEngine): Transform hierarchy with local and world pose.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		internal Vector3 m_localPosition = Vector3.zero, m_localScale = Vector3.one;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 position
		{
			get { return (object)m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return (object)m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get { return m_parent; }
			// No check stops the new parent from being this transform or one of its descendants,
			// which Unity rejects.
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Unlink();
				m_parent = value;
				if ((object)value != null)
				{
					value.m_children.Add(this);
					Vector3 ps = value.lossyScale;
					s = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				}
				position = p;
				rotation = r;
				m_localScale = s;
				gameObject.Refresh();
			}
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		internal void Unlink()
		{
			if ((object)m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = null;
		}

		internal Transform Root()
		{
			return (object)m_parent == null ? this : m_parent.Root();
		}

		public int childCount { get { return m_children.Count; } }

		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
		/// throws its own UnityException.
		/// </summary>
		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string s in name.Split('/'))
			{
				Transform n = null;
				foreach (Transform c in t.m_children)
					if (c.gameObject.m_name == s)
					{
						n = c;
						break;
					}
				if ((t = n) == null)
					return null;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			p = m_localRotation * Vector3.Scale(p, m_localScale) + m_localPosition;
			return (object)m_parent == null ? p : m_parent.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if ((object)m_parent != null)
				p = m_parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
			return new Vector3(Div(p.x, m_localScale.x), Div(p.y, m_localScale.y), Div(p.z, m_localScale.z));
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			return rotation * d;
		}

		public Vector3 InverseTransformDirection(Vector3 d)
		{
			return Quaternion.Inverse(rotation) * d;
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
		{
			Translate(new Vector3(x, y, z), relativeTo);
		}

		public void Translate(Vector3 translation, Transform relativeTo)
		{
			position += relativeTo != null ? relativeTo.TransformDirection(translation) : translation;
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
		{
			Turn(Quaternion.Euler(eulerAngles), relativeTo);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			Turn(Quaternion.AngleAxis(angle, axis), relativeTo);
		}

		void Turn(Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				m_localRotation = m_localRotation * q;
			else
				rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero)
				rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}

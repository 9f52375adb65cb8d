// Stand-in for the Unity 4 engine (UnityEngine): GameObject with its components, activity and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum PrimitiveType
	{
		Sphere,
		Capsule,
		Cylinder,
		Cube
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true, m_keep, m_asset;
		internal string m_tag = "Untagged";
		Transform m_transform;

		/// <summary>
		/// This is a plain field, so any int is kept; Unity's layer property only takes 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			m_name = name;
			Component.s_adding = this;
			m_transform = new Transform();
			m_components.Add(m_transform);
			Engine.s_objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// the tag manager.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); } }

		// In the running scene and active: not destroyed, not part of a prefab (Engine.Prefab).
		internal bool IsLive { get { return !m_destroyed && activeInHierarchy && !m_transform.Root().gameObject.m_asset; } }

		public void SetActive(bool value)
		{
			if (m_active == value)
				return;
			m_active = value;
			Refresh();
		}

		internal void Refresh()
		{
			foreach (Component c in m_components.ToArray())
				c.Refresh();
			foreach (Transform t in m_transform.m_children.ToArray())
				t.gameObject.Refresh();
		}

		internal override void Kill()
		{
			if (m_dying)
				return;
			m_dying = true;
			foreach (Component c in m_components.ToArray())
				c.Die();
			foreach (Transform t in m_transform.m_children.ToArray())
				t.gameObject.Kill();
			m_transform.Unlink();
			m_destroyed = true;
			Engine.s_objects.Remove(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component.s_adding = this;
			Component c = (Component)Activator.CreateInstance(type, true);
			FillSerialized(c, 0);
			m_components.Add(c);
			c.Refresh();
			return c;
		}

		// As the serializer does for a new component: null serialized fields of [Serializable] classes, arrays, lists and strings get a value.
		static void FillSerialized(object o, int depth)
		{
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (depth > 7 || f.IsInitOnly || f.GetValue(o) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized)
						continue;
					if (ft == typeof(string))
						f.SetValue(o, "");
					else if (ft.IsArray)
						f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(o, Activator.CreateInstance(ft));
					else if ((ft.Attributes & TypeAttributes.Serializable) != 0 && ft.Assembly != typeof(object).Assembly && !ft.IsAbstract && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object v = Activator.CreateInstance(ft);
						FillSerialized(v, depth + 1);
						f.SetValue(o, v);
					}
				}
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T && !c.m_destroyed)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			Collect(l, true, false);
			return l.ToArray();
		}

		void Collect<T>(List<T> l, bool inactive, bool deep)
		{
			if (inactive || activeInHierarchy)
				foreach (Component c in m_components)
					if (c is T && !c.m_destroyed)
						l.Add((T)(object)c);
			if (deep)
				foreach (Transform t in m_transform.m_children)
					t.gameObject.Collect(l, inactive, true);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> l = new List<T>();
			Collect(l, includeInactive, true);
			return l.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] a = GetComponentsInChildren<T>();
			return a.Length > 0 ? a[0] : default(T);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
				if (t.gameObject.activeInHierarchy)
				{
					T c = t.gameObject.GetComponent<T>();
					if (c != null)
						return c;
				}
			return default(T);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		// Calls the method on every behaviour here; true when one had it.
		internal bool Deliver(string name, object value)
		{
			bool found = false;
			if (IsLive)
				foreach (Component c in m_components.ToArray())
					if (c is Behaviour && !c.m_destroyed && Engine.Call((Behaviour)c, name, value, true) != Engine.s_none)
						found = true;
			return found;
		}

		static void Require(bool found, string name, SendMessageOptions options)
		{
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Require(Deliver(methodName, value), methodName, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		bool Broadcast(string name, object value)
		{
			bool found = Deliver(name, value);
			foreach (Transform t in m_transform.m_children.ToArray())
				found |= t.gameObject.Broadcast(name, value);
			return found;
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Require(Broadcast(methodName, parameter), methodName, options);
		}

		public static GameObject Find(string name)
		{
			string[] p = name.Split('/');
			foreach (GameObject g in Engine.Live())
			{
				Transform t = g.m_transform;
				int i = p.Length - 1;
				for (; i >= 0 && t != null && t.gameObject.m_name == p[i]; i--)
					t = t.m_parent;
				if (i < 0 || (i == 0 && p[0] == "" && t == null))
					return g;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag simply gives an empty array here, unlike Unity, which throws a
			// UnityException for a tag not in the tag manager.
			return Engine.Live().FindAll(g => g.m_tag == tag).ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			// No MeshFilter is added here, unlike Unity's CreatePrimitive, which puts one holding
			// the primitive mesh beside the renderer; the colliders match Unity's, with Cylinder
			// getting a capsule.
			g.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere)
				g.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Cube)
				g.AddComponent<BoxCollider>();
			else
				g.AddComponent<CapsuleCollider>();
			return g;
		}
	}
}

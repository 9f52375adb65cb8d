// Stand-in for the Unity 4 engine (UnityEngine): Object (identity, destroy, Instantiate, find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal int m_id = ++s_nextId;
		internal string m_name = "";
		internal bool m_dying, m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public int GetInstanceID()
		{
			return m_id;
		}

		internal virtual void Kill()
		{
			m_destroyed = true;
		}

		static bool Dead(Object o)
		{
			return (object)o == null || o.m_destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool x = Dead(a), y = Dead(b);
			return x || y ? x && y : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !Dead(o);
		}

		public override bool Equals(object o)
		{
			return (o == null || o is Object) && this == (Object)o;
		}

		public override int GetHashCode()
		{
			return m_id;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if ((object)obj != null)
				Engine.s_destroys.Add(new Engine.Pending { target = obj, due = Time.time + t });
		}

		public static void DestroyObject(Object obj, float t = 0f)
		{
			Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj != null)
				obj.Kill();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component).gameObject;
			g.transform.Root().gameObject.m_keep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject g in Engine.Live())
			{
				if (type.IsInstanceOfType(g))
					l.Add(g);
				foreach (Component c in g.m_components)
					if (type.IsInstanceOfType(c) && !c.m_destroyed)
						l.Add(c);
			}
			Array a = Array.CreateInstance(type, l.Count);
			for (int i = 0; i < l.Count; i++)
				a.SetValue(l[i], i);
			return (Object[])a;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] a = FindObjectsOfType(type);
			return a.Length > 0 ? a[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		// Copies the whole hierarchy first, then the fields (re-pointed into the copy), then runs Awake/OnEnable.
		static Object Clone(Object o, bool pose, Vector3 p, Quaternion r)
		{
			GameObject src = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (src == null)
			{
				// An Object outside any GameObject is copied with MemberwiseClone, so its
				// reference fields are shared with the original; Unity copies such objects through
				// its serializer, which gives serialized lists and arrays their own copies.
				Object c = (Object)o.MemberwiseClone();
				c.m_id = ++s_nextId;
				c.m_name += "(Clone)";
				return c;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject g = Copy(src, null, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform))
					CopyFields(kv.Key, kv.Value, map);
			g.m_name = src.m_name + "(Clone)";
			if (pose)
			{
				g.transform.m_localPosition = p;
				g.transform.m_localRotation = r;
			}
			g.Refresh();
			return map[o];
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.m_name);
			g.m_active = src.m_active;
			g.m_tag = src.m_tag;
			g.layer = src.layer;
			Transform s = src.transform, t = g.transform;
			t.m_localPosition = s.m_localPosition;
			t.m_localRotation = s.m_localRotation;
			t.m_localScale = s.m_localScale;
			t.m_parent = parent;
			if (parent != null)
				parent.m_children.Add(t);
			map[src] = g;
			map[s] = t;
			foreach (Component c in s.gameObject.m_components)
			{
				if (c is Transform)
					continue;
				Component.s_adding = g;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour)
					((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
				g.m_components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in s.m_children)
				Copy(ch.gameObject, t, map);
			return g;
		}

		/// <summary>
		/// Every instance field declared below Component is copied, private and non-serialized ones
		/// included, and dictionaries are deep-copied; Unity's Instantiate copies only the fields
		/// its serializer handles and leaves the others at their initial values.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
		}

		// Objects inside the copied hierarchy map to their copies; arrays, lists, dictionaries and
		// [Serializable] classes are copied deeply; anything else is shared.
		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null)
				return null;
			if (v is Object)
			{
				Object m;
				return map.TryGetValue((Object)v, out m) ? m : v;
			}
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Delegate || depth > 7)
				return v;
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array c = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++)
					c.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
				return c;
			}
			if (t.IsGenericType && v is IList)
			{
				IList c = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
					c.Add(CloneValue(e, map, depth + 1));
				return c;
			}
			if (t.IsGenericType && v is IDictionary)
			{
				IDictionary c = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in (IDictionary)v)
					c[e.Key] = CloneValue(e.Value, map, depth + 1);
				return c;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly)
			{
				object c = RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, c, map, depth + 1);
				return c;
			}
			return v;
		}
	}

	public class ScriptableObject : Object
	{
	}
}

// Stand-in for the Unity 4 engine (UnityEngine): Component, Behaviour, MonoBehaviour, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal static GameObject s_adding;
		GameObject m_gameObject;

		public Component()
		{
			m_gameObject = s_adding;
			s_adding = null;
		}

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		internal virtual void Refresh()
		{
		}

		internal virtual void Die()
		{
			m_dying = m_destroyed = true;
		}

		internal override void Kill()
		{
			// A Transform is silently kept here; Unity also refuses to destroy one, but logs an
			// error.
			if (this is Transform || m_dying)
				return;
			Die();
			m_gameObject.m_components.Remove(this);
		}

		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }

		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Renderer renderer { get { return m_gameObject.renderer; } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_gameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, null, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true, m_live, m_awoken, m_started;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				Refresh();
			}
		}

		// Awake once the object is first active, then OnEnable/OnDisable as active && enabled changes.
		internal override void Refresh()
		{
			if (m_dying)
				return;
			bool on = gameObject.IsLive;
			if (!on)
				Engine.s_coroutines.RemoveAll(c => ReferenceEquals(c.m_owner, this) && (c.m_done = true));
			if (on && !m_awoken)
			{
				m_awoken = true;
				Engine.Call(this, "Awake");
				on = gameObject.IsLive && !m_dying;
			}
			on &= m_enabled;
			if (on != m_live)
			{
				m_live = on;
				Engine.Call(this, on ? "OnEnable" : "OnDisable");
			}
		}

		internal override void Die()
		{
			if (m_dying)
				return;
			m_dying = true;
			if (m_live)
			{
				m_live = false;
				Engine.Call(this, "OnDisable");
			}
			if (m_awoken)
				Engine.Call(this, "OnDestroy");
			m_destroyed = true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public void Invoke(string methodName, float time)
		{
			Engine.s_invokes.Add(new Engine.Pending { behaviour = this, name = methodName, due = Time.time + time });
		}

		public void CancelInvoke()
		{
			Engine.s_invokes.RemoveAll(p => ReferenceEquals(p.behaviour, this));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			c.Step();
			if (!c.m_done)
				Engine.s_coroutines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			IEnumerator e = Engine.Call(this, methodName, value, value != null) as IEnumerator;
			if (e != null)
				return StartCoroutine(e);
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
	}

	public class YieldInstruction
	{
	}

	// A running coroutine: a stack of nested IEnumerators and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal bool m_done;
		Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		object m_wait;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_stack.Push(routine);
		}

		bool Waiting()
		{
			object w = m_wait;
			if (w is WWW)
				return !((WWW)w).isDone;
			if (w is AsyncOperation)
				return !((AsyncOperation)w).isDone;
			// Any other yielded value resumes on the next frame here, so a Unity wait instruction
			// such as WaitForSeconds does not hold the coroutine for its seconds.
			return w is Coroutine && !((Coroutine)w).m_done;
		}

		internal void Step()
		{
			if (Waiting())
				return;
			m_wait = null;
			while (m_stack.Count > 0)
			{
				IEnumerator e = m_stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception x)
				{
					Debug.LogError(x);
					break;
				}
				if (!more)
				{
					m_stack.Pop();
					continue;
				}
				if (e.Current is IEnumerator)
				{
					m_stack.Push((IEnumerator)e.Current);
					continue;
				}
				m_wait = e.Current;
				return;
			}
			m_done = true;
		}
	}
}

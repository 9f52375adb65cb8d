// Stand-in for the Unity 4 engine (UnityEngine): the player loop the host drives (Frame, Clear) and message calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending
		{
			public Object target;
			public Behaviour behaviour;
			public string name;
			public float due;
		}

		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<Pending> s_invokes = new List<Pending>(), s_destroys = new List<Pending>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly object s_none = new object();
		static Dictionary<(Type, string), (MethodInfo m, Type p)[]> s_methods = new Dictionary<(Type, string), (MethodInfo, Type)[]>();

		// One frame of the scene, advanced by deltaTime seconds (scaled by Time.timeScale). A left press sends OnMouseDown to the collider under the mouse.
		public static void Frame(float deltaTime)
		{
			Time.Step(deltaTime);
			Application.Progress();
			foreach (Behaviour b in Behaviours())
				if (b.m_live && !b.m_started)
				{
					b.m_started = true;
					object r = Call(b, "Start");
					if (r is IEnumerator && b is MonoBehaviour)
						((MonoBehaviour)b).StartCoroutine((IEnumerator)r);
				}
			if (Time.deltaTime > 0f)
			{
				Run("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			RaycastHit hit;
			if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
				hit.collider.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			Run("Update");
			foreach (Pending p in s_invokes.ToArray())
				if (p.due <= Time.time && s_invokes.Remove(p) && !p.behaviour.m_destroyed && Call(p.behaviour, p.name) == s_none)
					Debug.LogError("Trying to Invoke method: " + p.behaviour.GetType().Name + "." + p.name + " couldn't be called.");
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.IsLive)
					c.m_done = true;
				else
					c.Step();
				if (c.m_done)
					s_coroutines.Remove(c);
			}
			Run("LateUpdate");
			GUIPass.Begin();
			Run("OnGUI");
			GUIPass.End();
			foreach (Pending p in s_destroys.ToArray())
				if (p.due <= Time.time && s_destroys.Remove(p))
					p.target.Kill();
			Input.EndFrame();
		}

		// Destroys everything (prefabs too) and resets time, application state, physics and input.
		public static void Clear()
		{
			foreach (GameObject g in s_objects.ToArray())
				if ((object)g.transform.m_parent == null)
					g.Kill();
			s_objects.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_coroutines.Clear();
			Time.Reset();
			Application.Reset();
			Physics.Reset();
			Input.Reset();
		}

		// A prefab: an object outside the scene (no messages, not found) for Instantiate to copy.
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			g.m_asset = true;
			return g;
		}

		internal static List<GameObject> AllGameObjects()
		{
			return s_objects.FindAll(g => !g.transform.Root().gameObject.m_asset);
		}

		internal static List<GameObject> Live()
		{
			return s_objects.FindAll(g => g.IsLive);
		}

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> l = new List<Behaviour>();
			foreach (GameObject g in s_objects)
				foreach (Component c in g.m_components)
					if (c is Behaviour && ((Behaviour)c).m_live)
						l.Add((Behaviour)c);
			return l;
		}

		internal static void Run(string name)
		{
			foreach (Behaviour b in Behaviours())
				if (b.m_live && b.m_started)
					Call(b, name);
		}

		// Methods named so on the type and its bases (private too), with at most one parameter.
		static (MethodInfo m, Type p)[] Methods(Type type, string name)
		{
			(MethodInfo m, Type p)[] a;
			if (s_methods.TryGetValue((type, name), out a))
				return a;
			List<(MethodInfo, Type)> l = new List<(MethodInfo, Type)>();
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == name && ps.Length <= 1 && !m.IsGenericMethodDefinition)
						l.Add((m, ps.Length == 0 ? null : ps[0].ParameterType));
				}
			return s_methods[(type, name)] = l.ToArray();
		}

		// Calls b's method; s_none when it has none that takes the argument. Exceptions are logged, as the engine does.
		internal static object Call(Behaviour b, string name, object arg = null, bool hasArg = false)
		{
			(MethodInfo m, Type p) best = default((MethodInfo, Type));
			int top = 0;
			foreach ((MethodInfo m, Type p) h in Methods(b.GetType(), name))
			{
				int s = h.p == null ? (arg == null ? 2 : 1) : !hasArg ? 0 : arg == null ? (h.p.IsValueType ? 0 : 1) : (h.p.IsInstanceOfType(arg) ? 2 : 0);
				if (s > top)
				{
					top = s;
					best = h;
				}
			}
			if (top == 0)
				return s_none;
			try
			{
				return best.m.Invoke(b, best.p == null ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}
	}
}

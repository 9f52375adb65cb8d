// Stand-in for the Unity 4 engine (UnityEngine): input devices. Reads a state the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Minus = 45, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Equals = 61, LeftBracket = 91, RightBracket = 93,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		// held state plus the edges of the current frame
		class Edges<T>
		{
			public HashSet<T> held = new HashSet<T>(), down = new HashSet<T>(), up = new HashSet<T>();

			public void Set(T k, bool on)
			{
				if (on && held.Add(k))
					down.Add(k);
				else if (!on && held.Remove(k))
					up.Add(k);
			}

			public void EndFrame()
			{
				down.Clear();
				up.Clear();
			}

			public void Reset()
			{
				held.Clear();
				EndFrame();
			}
		}

		static Edges<KeyCode> s_keys = new Edges<KeyCode>();
		static Edges<string> s_buttons = new Edges<string>();
		static Edges<int> s_mouse = new Edges<int>();
		static Dictionary<string, float> s_axes = new Dictionary<string, float>();
		static Touch[] s_touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static int touchCount { get { return s_touches.Length; } }

		public static void SetKey(KeyCode key, bool held) { s_keys.Set(key, held); }
		public static void SetButton(string name, bool held) { s_buttons.Set(name, held); }
		public static void SetMouseButton(int button, bool held) { s_mouse.Set(button, held); }
		public static void SetAxis(string name, float value) { s_axes[name] = value; }
		public static void SetMousePosition(Vector3 pos) { mousePosition = pos; }
		public static void SetTouches(params Touch[] touches) { s_touches = touches; }

		public static bool GetKey(KeyCode key) { return s_keys.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_keys.down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_keys.up.Contains(key); }
		public static bool GetButton(string name) { return s_buttons.held.Contains(name); }
		public static bool GetButtonDown(string name) { return s_buttons.down.Contains(name); }
		public static bool GetMouseButton(int button) { return s_mouse.held.Contains(button); }
		/// <summary>
		/// Internal in this stub, so only code in the same assembly can call it, whereas Unity's
		/// GetMouseButtonDown is public.
		/// </summary>
		internal static bool GetMouseButtonDown(int button) { return s_mouse.down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return s_mouse.up.Contains(button); }

		/// <summary>
		/// A name never passed to SetAxis reads as 0 here, unlike Unity, which throws an
		/// ArgumentException for an axis missing from its input settings.
		/// </summary>
		public static float GetAxis(string name)
		{
			float v;
			s_axes.TryGetValue(name, out v);
			return v;
		}

		/// <summary>
		/// The same value as GetAxis in this stub, unlike Unity, where GetAxis is smoothed by the
		/// input settings and GetAxisRaw is not.
		/// </summary>
		public static float GetAxisRaw(string name) { return GetAxis(name); }

		internal static void EndFrame()
		{
			s_keys.EndFrame();
			s_buttons.EndFrame();
			s_mouse.EndFrame();
		}

		internal static void Reset()
		{
			s_keys.Reset();
			s_buttons.Reset();
			s_mouse.Reset();
			s_axes.Clear();
			s_touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}

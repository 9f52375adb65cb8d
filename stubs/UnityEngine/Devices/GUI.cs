// Stand-in for the Unity 4 engine (UnityEngine): immediate-mode GUI. Draws nothing; keeps the texts
// drawn in the last OnGUI pass and reports a control as clicked when the host queued a click on its text.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal static readonly GUILayoutOption s_any = new GUILayoutOption();
	}

	internal static class GUIPass
	{
		internal static void Begin()
		{
			GUI.s_drawn = new List<string>();
		}

		internal static void End()
		{
			GUI.s_clicks.Clear();
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		internal static List<string> s_drawn = new List<string>();
		internal static List<string> s_clicks = new List<string>();

		public static IList<string> DrawnTexts { get { return s_drawn; } }

		public static void QueueClick(string text)
		{
			s_clicks.Add(text);
		}

		internal static void Draw(string text)
		{
			s_drawn.Add(text);
		}

		// draws the control; true when a queued click on its text is consumed
		internal static bool Clicked(string text)
		{
			Draw(text);
			return s_clicks.Remove(text);
		}

		internal static int Choose(int selected, string[] texts)
		{
			for (int i = 0; i < texts.Length; i++)
			{
				if (Clicked(texts[i]))
					selected = i;
			}
			return selected;
		}

		public static void Label(Rect position, string text) { Draw(text); }
		public static bool Button(Rect position, string text) { return Clicked(text); }
		/// <summary>
		/// A texture control is matched by the texture's name, and a queued click makes it true for
		/// one pass only, whereas Unity's RepeatButton stays true every frame the button is held.
		/// </summary>
		public static bool RepeatButton(Rect position, Texture image) { return Clicked(image.name); }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DragWindow() { }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Draw(text);
			func(id);
			return clientRect;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Clicked(text); }
		public static string TextArea(string text, params GUILayoutOption[] options)
		{
			GUI.Draw(text);
			return text;
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			return GUI.Clicked(text) ? !value : value;
		}

		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
		{
			return GUI.Choose(selected, texts);
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			return GUI.Choose(selected, texts);
		}

		/// <summary>
		/// The value comes back as given and the range is ignored, so a slider never moves here; in
		/// Unity the user drags it between leftValue and rightValue.
		/// </summary>
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			return value;
		}

		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
		{
			return GUI.Window(id, screenRect, func, text);
		}

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}
		public static void EndScrollView() { }

		public static GUILayoutOption Width(float width) { return GUILayoutOption.s_any; }
		public static GUILayoutOption Height(float height) { return GUILayoutOption.s_any; }
		public static GUILayoutOption MinWidth(float width) { return GUILayoutOption.s_any; }
		public static GUILayoutOption MinHeight(float height) { return GUILayoutOption.s_any; }
		public static GUILayoutOption ExpandWidth(bool expand) { return GUILayoutOption.s_any; }
		public static GUILayoutOption ExpandHeight(bool expand) { return GUILayoutOption.s_any; }
	}
}

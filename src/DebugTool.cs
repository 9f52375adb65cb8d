/*
 * Base for IMGUI debug windows: each subclass takes a slot from its position in the list of
 * DebugTool subtypes, which fixes its first place and window id, and helpers add fixed-height
 * buttons, labels, shrinking and dragging.
 */
using UnityEngine;

// デバッグツールのウィンドウの基底. ツールごとに重ならない位置に置く.
public class DebugTool : MonoBehaviour
{
	const float WIDTH = 200;
	const float HEIGHT = 50;

	protected float m_buttonSY = 30;

	private Rect m_rect;
	private int m_index = -1;

	protected void Window(string title, GUI.WindowFunction func)
	{
		if (m_index < 0)
		{
			m_index = System.Array.IndexOf(UtilEtc.GetAllSubTypesInScripts(typeof(DebugTool)), GetType());
			// Five windows per row, 210 apart, rows 320 apart: index 7 gives column 2, row 1, so x
			// = 130 + 2 * 210 = 550 and y = 20 + 320 = 340.
			m_rect = new Rect(130 + (m_index % 5) * (WIDTH + 10), 20 + (m_index / 5) * 320, WIDTH, HEIGHT);
		}
		// Id 1000 + index keeps each tool's window id distinct and apart from the DebugTools list
		// window's 999.
		m_rect = GUILayout.Window(1000 + m_index, m_rect, func, title);
	}

	protected bool Button(string text, params GUILayoutOption[] options)
	{
		GUILayoutOption[] all = new GUILayoutOption[options.Length + 1];
		options.CopyTo(all, 0);
		// The height goes last, after the caller's options.
		all[options.Length] = GUILayout.Height(m_buttonSY);
		return GUILayout.Button(text, all);
	}

	protected void Label(string text)
	{
		GUILayout.Label(text);
	}

	// 次の描画で中身に合わせて縮む
	protected void ResizeWindow()
	{
		m_rect.width = WIDTH;
		m_rect.height = HEIGHT;
	}

	protected void DragWindow()
	{
		GUI.DragWindow();
	}
}

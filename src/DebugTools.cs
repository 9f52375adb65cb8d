/*
 * Shows a draggable window with one toggle per DebugTool subtype, found once in Start; ticking
 * adds that tool to this GameObject, unticking destroys it.
 */
using UnityEngine;

// DebugTool の一覧. トグルでツールを付け外しする.
public class DebugTools : MonoBehaviour
{
	private System.Type[] m_tools;
	private Rect m_rect;

	void Start()
	{
		m_tools = UtilEtc.GetAllSubTypesInScripts(typeof(DebugTool));
		// Starts near the top right corner, 130 from the right edge.
		m_rect = new Rect(Screen.width - 130, 20, 120, 50);
	}

	void OnGUI()
	{
		m_rect = GUILayout.Window(999, m_rect, OnWindow, "DebugTools");
	}

	void OnWindow(int windowID)
	{
		foreach (System.Type type in m_tools)
		{
			Component tool = GetComponent(type);
			bool on = GUILayout.Toggle(tool != null, type.Name);
			if (on && tool == null)
			{
				gameObject.AddComponent(type);
			}
			else if (!on && tool != null)
			{
				Destroy(tool);
			}
		}
		GUI.DragWindow();
	}
}

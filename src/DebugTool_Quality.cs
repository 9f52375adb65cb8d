/*
 * Debug window listing every quality level as a button; idx tracks the position, so each button
 * applies its own level with expensive changes included.
 */
using UnityEngine;

public class DebugTool_Quality : DebugTool
{
	void OnGUI()
	{
		Window("Quality", OnWindow);
	}

	void OnWindow(int windowID)
	{
		string[] names = QualitySettings.names;
		int idx = 0;
		foreach(string name in names) {
			if (Button(name)) {
				QualitySettings.SetQualityLevel (idx, true);
			}
			idx++;
		}

		DragWindow();
	}
}

/*
 * Debug window with one button that erases all stored PlayerPrefs.
 */
using UnityEngine;

public class DebugTool_Prefs : DebugTool
{
	void OnGUI()
	{
		Window("Prefs", OnWindow);
	}

	void OnWindow(int windowID)
	{
		if(Button("DeleteAll")) {
			PlayerPrefs.DeleteAll();
		}

		DragWindow();
	}
}

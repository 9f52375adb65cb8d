/*
 * Debug window with one button per scene in the build, loading the chosen scene by its index.
 */
using UnityEngine;

public class DebugTool_Scene : DebugTool
{
	void OnGUI()
	{
		Window("Scene", OnWindow);
	}

	void OnWindow(int windowID)
	{
		for (int i=0; i<Application.levelCount; i++) {
			if (Button("Scene "+i)) {
				Application.LoadLevel(i);
			}
		}

		DragWindow();
	}
}

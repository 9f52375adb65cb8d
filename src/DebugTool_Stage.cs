/*
 * Debug window listing every stage scene as one row of buttons and loading the chosen one; the [
 * and ] keys load the scene before or after the loaded one.
 */
using UnityEngine;

public class DebugTool_Stage : DebugTool {
	static Vector2 m_scrollPos = Vector2.zero;
	/// <summary>
	/// -1 leaves no button selected; static so the value is shared across instances of this window.
	/// </summary>
	static int m_currentStage = -1;

	// Update is called once per frame
	void Update () {
	}

	void OnGUI() {
		Window("Stage", OnWindow);
	}

	void OnWindow(int windowID) {
		DataTableStage table = DataTableStage.Instance;

		m_scrollPos = GUILayout.BeginScrollView(m_scrollPos, GUILayout.MinWidth(500), GUILayout.MinHeight(50), GUILayout.ExpandWidth(true));
		if(table != null) {
			string[] sceneNameList = table.GetStageSceneNameList();

			int stage = GUILayout.SelectionGrid(m_currentStage, sceneNameList, sceneNameList.Length);

			// [ key
			if(Input.GetKeyUp(KeyCode.LeftBracket)) {
				stage = System.Array.IndexOf(sceneNameList, Application.loadedLevelName);
				stage--;
				// If the loaded scene is not in the list, IndexOf gives -1, so [ clamps to 0 and ]
				// gives 0 as well.
				stage = Mathf.Clamp(stage, 0, sceneNameList.Length - 1);
			}
			// ] key
			if(Input.GetKeyUp(KeyCode.RightBracket)) {
				stage = System.Array.IndexOf(sceneNameList, Application.loadedLevelName);
				stage++;
				stage = Mathf.Clamp(stage, 0, sceneNameList.Length - 1);
			}

			// Loads only when the selection changes, so pressing the already chosen stage does
			// nothing.
			if(m_currentStage != stage && stage != -1) {
				m_currentStage = stage;
				Application.LoadLevel(sceneNameList[m_currentStage]);
			}
		}
		GUILayout.EndScrollView();

		DragWindow();
	}
}

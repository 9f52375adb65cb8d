/*
 * Debug window that zeroes the saved gold total or credits any gold store entry without a real
 * purchase, by calling ConsumeProduct with a null purchase.
 */
using UnityEngine;

public class DebugTool_GoldStore : DebugTool {
	// Update is called once per frame
	void Update () {
	}

	void OnGUI() {
		Window("Gold", OnWindow);
	}

	void OnWindow(int windowID) {
		if(Button("Reset Gold")) {
			Util.SecurePlayerPrefs.SetInt("GoldCube", 0);
			Util.Message.BroadcastOnUpdateUI();
		}

		// ゴールドを買う
		GameObject obj = GameObject.Find("GoldStoreTable");
		if(obj != null) {
			DataTableGoldStore gold = obj.GetComponent<DataTableGoldStore>();
			if(gold != null) {
				foreach(GoldStoreItem item in gold.m_info) {
					if(Button(item.m_id)) {
						gold.ConsumeProduct(item, null);
					}
				}
			}
		}
		DragWindow();
	}
}

/*
 * Helper methods for NGUI objects, suited to calls from events or messages: setting the object
 * active or inactive, broadcasting OnUpdateUI to it and its children, and a context-menu action
 * that converts child 3D box colliders to 2D ones.
 */
using UnityEngine;

public class UIWidgetHelper : MonoBehaviour
{
	void SetAlphaZero()
	{
		UIWidget widget = this.GetComponent<UIWidget>();
		if (widget != null) {
			widget.alpha = 0;
		}
	}

	public void ActiveTrue() {
		this.gameObject.SetActive(true);
	}

	public void ActiveFalse() {
		this.gameObject.SetActive(false);
	}

	public void BroadcastUpdateUI()
	{
		// BroadcastMessage reaches components on this object and its children, such as the status
		// labels' OnUpdateUI.
		gameObject.BroadcastMessage("OnUpdateUI");
	}

	[ContextMenu("SwitchTo2D")]
	public void SwitchTo2D()
	{
		BoxCollider[] boxColliderArray = this.GetComponentsInChildren<BoxCollider>(true);
		foreach (BoxCollider boxCollider in boxColliderArray) {
			GameObject obj = boxCollider.gameObject;

			UICamera cam = UICamera.FindCameraForLayer(obj.layer);
			if (cam == null) continue;
			// Cameras using a world event type are skipped; any other camera is switched to UI_2D
			// before the collider on its layer is converted.
			if(cam.eventType == UICamera.EventType.World_3D) continue;
			if(cam.eventType == UICamera.EventType.World_2D) continue;
			cam.eventType = UICamera.EventType.UI_2D;

			// Centre and size are read before the 3D collider is destroyed, then copied to a new
			// trigger BoxCollider2D.
			Vector3 center = boxCollider.center;
			Vector3 size = boxCollider.size;
			NGUITools.DestroyImmediate(boxCollider);
			BoxCollider2D boxCollider2D = obj.AddComponent<BoxCollider2D>();
			boxCollider2D.size = size;
			boxCollider2D.center = center;
			boxCollider2D.isTrigger = true;

			NGUITools.SetDirty(obj);

			UIPanel panel = NGUITools.FindInParents<UIPanel>(obj);
			if(panel != null)
			{
				if(panel.rigidbody != null)
					NGUITools.Destroy(panel.rigidbody);
			}
		}
	} 	
}

/*
 * A boundary trigger volume. The player entering it broadcasts "PLAYER/SCENE_BOUND_OUT", moving
 * platforms are ignored, and any other object with a rigidbody is destroyed. A grey wire gizmo
 * shows the collider bounds.
 */
using UnityEngine;

public class SceneBound : MonoBehaviour {
	private void OnTriggerEnter(Collider other) {
		if (other.tag == Util.Tag.Player) {
			PlayMakerFSM.BroadcastEvent("PLAYER/SCENE_BOUND_OUT");
		}
		else {
			if (other.tag == Util.Tag.MovingPlatform)
				return;
			
			if (other.rigidbody != null)
				Destroy(other.gameObject);
		}
	}

	private void OnDrawGizmos() {
		Gizmos.color = Color.grey;
		Gizmos.DrawWireCube(this.collider.bounds.center, this.collider.bounds.size);
	}
}

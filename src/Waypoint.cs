/*
 * A marker that tags itself "Waypoint" on Awake and draws a yellow sphere and forward ray gizmo.
 * Platform collects these from its children. The tag must be defined in the project or the
 * assignment fails.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {
	private void Awake() {
		tag = "Waypoint";
	}

	private void Start() {
	
	}

	private void OnDrawGizmos() {
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, 0.1f);
		Gizmos.DrawRay(transform.position, transform.forward);
	}
}

/*
 * A kinematic rigidbody platform pushed along world +X at 1 unit/s each physics step. With
 * m_useWaypoint set, child Waypoint objects are detached into world space and listed. A collision
 * from an object with m_enableColEnterTag re-enables the component.
 */
using UnityEngine;

public class Platform : MonoBehaviour {
	// 움직이는 발판
	public bool m_useWaypoint;
	public GameObject[] m_waypointList;
	public string m_enableColEnterTag = "Player";

	private void Awake() {
		
	}

	private void Start() {
		// Kinematic, so MovePosition moves it without forces acting on it.
		rigidbody.isKinematic = true;

		if (m_useWaypoint) {
			Waypoint[] waypoints = GetComponentsInChildren<Waypoint>();
			m_waypointList = new GameObject[waypoints.Length];

			for (int i = 0; i < waypoints.Length; i++) {
				GameObject go = waypoints[i].gameObject;
				// Unparenting keeps waypoints fixed in world space as the platform moves.
				go.transform.parent = null;
				m_waypointList[i] = go;
			}
		}
	}
	
	private void Update() {
	}

	private void FixedUpdate() {
		Vector3 p = this.transform.position;
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so speed stays 1 unit/s.
		rigidbody.MovePosition(p + Vector3.right * Time.deltaTime);
	}

	private void OnCollisionEnter(Collision other) {
		// Collision callbacks reach a disabled script, so a disabled platform stays still until a
		// tagged object touches it, which restarts FixedUpdate.
		if (other.collider.tag == m_enableColEnterTag && enabled == false) {
			enabled = true;
		}
	}
}

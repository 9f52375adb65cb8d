/*
 * A credits scroll. The label starts below the screen, waits m_wait seconds, then moves up.
 * Holding a touch or the mouse multiplies both the wait timer and the scroll by m_fastSpeed. Once
 * the label passes half its height, the component disables itself and broadcasts "ENDSTAFFROLL".
 */
using UnityEngine;

public class StaffRoll : MonoBehaviour {
	public float m_speed = 1f;
	public float m_fastSpeed = 10f;
	public float m_wait = 3f;
	private float m_time;
	private UILabel m_uiLabel;

	private void Start() {
		m_uiLabel = GetComponent<UILabel>();

		Vector3 startPos = transform.localPosition;
		// Both heights are ints, so this uses integer division. For example, a 720 screen and a
		// 1001 label give -860.
		startPos.y = -((Screen.height + m_uiLabel.height) / 2);
		transform.localPosition = startPos;
	}

	private void Update() {
		// The multiplier is 1 or m_fastSpeed. m_speed applies only to movement, not to the wait
		// timer.
		float speed = 1f;

		if (Input.touchCount > 0 || Input.GetMouseButton(0)) {
			speed = m_fastSpeed;
		}

		m_time += Time.smoothDeltaTime * speed;

		if (transform.localPosition.y > m_uiLabel.height / 2) {
			this.enabled = false;
			PlayMakerFSM.BroadcastEvent("ENDSTAFFROLL");

			return;
		}
	
		if (m_time < m_wait)
			return;

		transform.Translate(0f, m_speed * Time.smoothDeltaTime * speed, 0f, Space.Self);
	}
}

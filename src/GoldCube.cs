/*
 * A pickup that follows m_parent until m_eatObject is set, then accelerates toward that target.
 * Within 0.5 units it sends OnGoldCube to the target, plays its sound and effect, and destroys
 * itself.
 */
using UnityEngine;

public class GoldCube : MonoBehaviour {
	public float m_speed = 7f;
	public float m_speedAcc = 1f;
	public Transform m_parent;
	public Transform m_eatObject;
	public GameObject m_eatFX;
	public string m_eatSound = string.Empty;	// "GoldCube_Eat_01" 사운드 이름으로 재생. null은 재생 안함.

	private float m_curSpeed;

	private void Start() {
		m_curSpeed = m_speed;
	}
	
	private void Update() {
		if (m_eatObject == null) {
			if (m_parent != null)
				transform.position = m_parent.position;

			return;
		}

		// Speed grows by m_speedAcc per second while homing.
		m_curSpeed += Time.deltaTime * m_speedAcc;
		// This is the fraction of the remaining gap covered this frame. For example, speed 7 at 60
		// fps gives about 0.117. Once speed × deltaTime reaches 1, the clamp snaps the cube onto
		// the target.
		float lerp = Mathf.Clamp01(m_curSpeed * Time.deltaTime);
		transform.Translate((m_eatObject.position - transform.position) * lerp, Space.World);

		if (Vector3.Distance(m_eatObject.position, transform.position) < 0.5f)
			EatItem();
	}

	private void EatItem() {
		// DontRequireReceiver keeps a target without an OnGoldCube handler from raising an error.
		m_eatObject.SendMessage("OnGoldCube", SendMessageOptions.DontRequireReceiver);

		if (string.IsNullOrEmpty(m_eatSound) == false) {
			DarkTonic.MasterAudio.MasterAudio.PlaySound(m_eatSound);
		}

		if (m_eatFX != null) {
			Instantiate(m_eatFX, transform.position, Quaternion.identity);
		}

		Destroy(gameObject);
	}
}

/*
 * A box whose renderer starts as m_initShow and becomes visible once a Player-tagged rigidbody
 * touches it, playing m_showSound at its position.
 */
using UnityEngine;

public class ShowBlackBox : MonoBehaviour {
	public bool m_initShow = false; 
	public string m_showSound = string.Empty;

	private void Start() {
		this.renderer.enabled = m_initShow;
	}
	
	private void Update() {
	}

	private void ShowBox() {
		if (this.renderer.enabled == false) {
			this.renderer.enabled = true;

			if (string.IsNullOrEmpty(m_showSound) == false)
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtVector3AndForget(m_showSound, this.transform.position);
		}
	}

	private void OnCollisionEnter(Collision col) {
		// Checks the tag of the collider on the rigidbody's own GameObject, not the contacting
		// collider.
		if (this.renderer.enabled == false && col.rigidbody != null && col.rigidbody.collider.tag == "Player")
			ShowBox();
	}

	/// <summary>
	/// Repeats the check on every contact frame. Once the box is visible, the renderer test makes
	/// this a no-op.
	/// </summary>
	private void OnCollisionStay(Collision col) {
		if (this.renderer.enabled == false && col.rigidbody != null && col.rigidbody.collider.tag == "Player")
			ShowBox();
	}
}

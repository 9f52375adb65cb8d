/*
 * Pushes a rigidbody along a fixed direction when contacts or trigger overlaps begin, persist or
 * end, as chosen by the enter, stay and exit flags. All six collision and trigger callbacks pass
 * the other rigidbody to Apply, which checks the tag filter and can play a 3D sound here.
 */
using UnityEngine;
using System.Collections.Generic;

public class ApplyForce : MonoBehaviour {
	public bool applyMyBody = false;

	public bool apply = true;
	public List<string> m_tags = null;

	public Vector3 m_direction = new Vector3(0, -1, 0);
	public ForceMode m_forceMode = ForceMode.VelocityChange;
	public float m_force = 1;

	public bool m_enter = false;
	public bool m_stay = false;
	public bool m_exit = false;

	public string m_playSound = string.Empty;

	// Use this for initialization
	void Start () {
		// Normalizing once makes m_force alone set the push size; e.g. (0,-2,0) with force 1
		// becomes a push of (0,-1,0).
		m_direction.Normalize();
	}
	void Apply(Rigidbody body) {
		Rigidbody other = body;
		if(applyMyBody) {
			// The force moves to this object's own body, but the tag test below still reads the
			// other body's tag.
			body = rigidbody;
		}
		if(body != null) {
			// An empty tag list accepts any contact; m_tags must be assigned, since its Count is
			// read on every call.
			if(m_tags.Count == 0 || (other != null && m_tags.Contains(other.tag))) {
				body.AddForce(m_direction * m_force, m_forceMode);
				if(false == string.IsNullOrEmpty(m_playSound)) {
					MasterAudio.PlaySound3DAtVector3AndForget(m_playSound, transform.position);
				}
			}
		}
	}
	void OnCollisionEnter(Collision collision) {
		if(false == apply) {
			return;
		}
		if(m_enter) {
			Apply(collision.rigidbody);
		}
	}
	void OnCollisionStay(Collision collision) {
		if(false == apply) {
			return;
		}
		if(m_stay) {
			Apply(collision.rigidbody);
		}
	}
	void OnCollisionExit(Collision collision) {
		if(false == apply) {
			return;
		}
		if(m_exit) {
			Apply(collision.rigidbody);
		}
	}

	void OnTriggerEnter(Collider other) {
		if(false == apply) {
			return;
		}
		if(m_enter) {
			Apply(other.rigidbody);
		}
	}
	void OnTriggerStay(Collider other) {
		if(false == apply) {
			return;
		}
		if(m_stay) {
			Apply(other.rigidbody);
		}
	}
	void OnTriggerExit(Collider other) {
		if(false == apply) {
			return;
		}
		if(m_exit) {
			Apply(other.rigidbody);
		}
	}

}

/*
 * Holds a rotate speed setting, but Start and Update are empty, so it has no behaviour of its own.
 */
using UnityEngine;

public class TargetObject : MonoBehaviour {
	public float m_rotateSpeed = 10f;

	private void Start() {
	}

	private void Update () {
	}
}

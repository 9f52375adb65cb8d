/*
 * A placeholder that hides its renderer on Awake and spawns the gold cube prefab at its position
 * with itself as m_parent. It then deactivates its own GameObject, so its Start and Update never
 * run.
 */
using UnityEngine;

public class GoldCubeDummy : MonoBehaviour {
	public GameObject m_goldCube;

	private void Awake() {
		renderer.enabled = false;

		GameObject cube = Instantiate(m_goldCube) as GameObject;
		cube.transform.position = this.transform.position;

		GoldCube cubeComp = cube.GetComponent<GoldCube>();
		cubeComp.m_parent = this.transform;

		// 발동한 후에 비활성화.
		this.gameObject.SetActive(false);
	}

	private void Start() {
	}
	
	private void Update() {
	}
}

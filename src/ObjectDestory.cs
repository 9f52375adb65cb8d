/*
 * Start and Update are empty, so attaching this component adds no behaviour.
 */
using UnityEngine;

public class ObjectDestory : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}

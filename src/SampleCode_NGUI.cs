using UnityEngine;

public class SampleCode_NGUI : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
        TweenColor.Begin(gameObject, 0.15f, Color.white).from = Color.red;
	}

	
	// Update is called once per frame
	void Update () {

	}
}

using UnityEngine;

public class SampleCode_NGUI : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	
	}

	
	// Update is called once per frame
	void Update () {
        // Runs every frame, so the tween restarts from red each frame.
        TweenColor.Begin(gameObject, 0.15f, Color.white).from = Color.red;

	}
}

/*
 * Declares sound categories and empty handlers for action and sound messages; they do nothing.
 */
using UnityEngine;


public class CharacterEvent : MonoBehaviour {
    public enum SoundType
    {
        FootStep,
        Jump,
        JumpLand,
        Attack,
    }
	void Start () {
	
	}	
	// Update is called once per frame
	void Update () {
	
	}
    void OnAction(string name)
    {
    }
    void OnSound(string name)
    {
    }
}

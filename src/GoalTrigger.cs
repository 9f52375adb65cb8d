/*
 * When a rigidbody tagged Player enters the trigger, it sends DisableInput, blocks the body's
 * MovingObject control and records progress in PlayerPrefs. The current stage is marked cleared,
 * and the lock flag of the next stage is set to 0.
 */
using UnityEngine;

public class GoalTrigger : MonoBehaviour {

    public GoalTrigger() {
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter( Collider other ) {

        if( other.rigidbody != null && other.rigidbody.tag == "Player" ) {
            other.rigidbody.SendMessage( "DisableInput" );


            MovingObject obj = other.rigidbody.GetComponent<MovingObject>();
            obj.m_blockControl = true;

            PlayerPrefs.SetInt("clear_" + Game.CurrentStage , 1 );
            PlayerPrefs.SetInt("lock_" + ( Game.CurrentStage + 1 ) , 0 );
        }
    }

}

/*
 * On collision enter and exit, checks whether the other rigidbody carries the tag in m_tag.
 * Collisions without a rigidbody return early, and the matching branches contain no statements.
 */
using UnityEngine;

public class SlidingSound : MonoBehaviour {


    public string m_tag = "Player";

    public SlidingSound() { }

    void Start () {
	
	}
	
	void Update () {
	}


    void OnCollisionEnter( Collision col ) 
    {
        if( col.rigidbody == null ) return ;


        if( col.rigidbody.tag == m_tag ) {

        }

    }

    void OnCollisionExit( Collision col ) 
    {
        if( col.rigidbody == null ) return ;

        if( col.rigidbody.tag == m_tag ) {

        }

    }





}

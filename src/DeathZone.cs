/*
 * Logs the names of objects that enter the trigger and draws the normals of collision contacts.
 * When a CharacterController on this object hits a rigidbody, it pushes that rigidbody
 * horizontally.
 */
using UnityEngine;

public class DeathZone : MonoBehaviour {


    public DeathZone() { }


    public float        pushPower = 2.0f;

    void OnTriggerEnter( Collider other ) 
    {

        Debug.Log( other.name );

    }





	void OnCollisionEnter(Collision collision) 
    {

        foreach( var contact in collision.contacts ) 
        {
            Debug.DrawRay(contact.point, contact.normal , Color.red );
        }

	}

    void OnControllerColliderHit( ControllerColliderHit hit )
    {


        Rigidbody body = hit.collider.attachedRigidbody;


        if( body == null || body.isKinematic ){ return; }


        // A move direction pointing mostly downward, such as standing on the body, pushes nothing.
        // Moving along (0.6, 0, 0.8) with pushPower 2 sets the body's velocity to (1.2, 0, 1.6).
        if( hit.moveDirection.y < -0.3f ) { return; }

        Vector3 pushDir = new Vector3( hit.moveDirection.x, 0.0f, hit.moveDirection.z );
        body.velocity = pushDir * pushPower;

    }





    void OnControllerColliderHit()
    {
        

    }



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Launches a Player-tagged collider upward when it enters the trigger, and plays the HighJump
 * sound at its position.
 */
using UnityEngine;

public class HighJump : MonoBehaviour {



    public float jumpPower = 10.0f;

    public HighJump() { }

    void OnTriggerEnter(Collider other)
    {

        if( other.tag == "Player" )
        {

            Motor motor = other.GetComponent<Motor>();

            // A Motor takes the launch as added velocity. Without one, MovingObject.Jump sets the
            // vertical speed to exactly jumpPower, and that happens regardless of
            // m_data.m_jumpPower.
            if( motor != null )
            {
                motor.AddExternVelocity( 0 , jumpPower, 0 );
            }else
            {

                MovingObject movingObject = other.GetComponent<MovingObject>();

                if( movingObject != null )
                {
                    movingObject.Jump( jumpPower );
                }

            }



            MasterAudio.PlaySound3DAtVector3( "HighJump" , other.transform.position );


        }
    
    }


}

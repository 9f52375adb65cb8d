/*
 * Spins the object about its local m_axis. The speed ramps toward m_speed degrees per second while
 * m_flgOn is set, and toward zero otherwise, at m_accel per second. A rigidbody is turned with
 * MoveRotation and a plain transform with Rotate. Update sends a SendEvent message with "On" or
 * "Off" whenever the flag changes.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
    public bool m_flgOn        = false;

    public Vector3 m_axis       = Vector3.up;
    public float m_speed        = 10.0f;
    public float m_accel        = 1.0f;
    public float m_currentSpeed = 0.0f;

    public Vector3 angularVelocity = Vector3.zero;



    /// <summary>
    /// The backup starts false, so an object that starts switched on sends "On" on its first
    /// Update.
    /// </summary>
    private bool m_flgOnBackup = false;

    public Rotation() { }

    void Start()
    {
    }

    void Update () 
    {
        if( m_flgOnBackup != m_flgOn )
        {
            if( m_flgOn )
            {
                SendMessage("SendEvent" , "On" , SendMessageOptions.DontRequireReceiver); 
            }else
            {
                SendMessage("SendEvent","Off",SendMessageOptions.DontRequireReceiver); 
            }


            m_flgOnBackup = m_flgOn ;
        }
    }

    void FixedUpdate () 
    {
            if( m_flgOn )
            {
                // With m_accel 1 and m_speed 10, it takes 10 seconds to reach full speed.
                m_currentSpeed =  Mathf.MoveTowards( m_currentSpeed , m_speed , m_accel * Time.deltaTime);
            }else 
            {
                m_currentSpeed =  Mathf.MoveTowards( m_currentSpeed , 0 , m_accel * Time.deltaTime);
            }

            if( m_currentSpeed != 0 )
            {
                if( !rigidbody )
                {
                    transform.Rotate(m_axis, m_currentSpeed * Time.deltaTime);
                }else    
                {
					// Multiplying on the right applies the axis in local space, the same as
					// transform.Rotate does by default.
					Quaternion q = transform.rotation * Quaternion.AngleAxis(m_currentSpeed * Time.deltaTime , m_axis);
					rigidbody.MoveRotation (q);
                }
            }

    }


}

/*
 * Plays movement sounds from the rigidbody's speed, using separate thresholds to start and to
 * stop. Starting stops this transform's sounds, plays the optional ambient sound and then the
 * start sound. When the start sound finishes, the loop sound begins if the object is still moving.
 * Stopping fades out the loop and ambient sounds, and fast collisions play the impact sound.
 */
using UnityEngine;

public class RigidbodySound : MonoBehaviour {

    public bool m_moveSound     = false;
    public bool m_rotateSound   = false;

    public string m_moveAmbientSound;
    public string m_moveStartSound;
    public string m_moveLoopSound;
    public string m_impactSound;

    public float m_moveAmbientSoundVolume   = 1.0f;
    public float m_impactSpeed              = 10.0f;
    public float m_moveSoundStartSpeed      = 5.0f;
    public float m_moveSoundStopSpeed       = 2.0f;
    public float m_stopFadeOutTime          = 0.5f;
    /// <summary>
    /// Velocity (3, 10, 4) counts as sqrt(9 + 1 + 16) ≈ 5.1, so it just passes the default start
    /// speed of 5.
    /// </summary>
    public float m_speedYScale = 0.1f;

    bool m_moving = false;








    public float MoveSpeed
    {
        get
        {
            Vector3 velocity = rigidbody.velocity;

            velocity.y *= m_speedYScale;

            return velocity.magnitude;
        }
    }


	// Use this for initialization
	void Start () 
    {
        m_moving = false;


	} 

    void Update ()
    {

        float speed = MoveSpeed;

        // Between the stop and start thresholds, the current state holds, so the sound does not
        // toggle on small speed changes.
        if( !m_moving && speed >= m_moveSoundStartSpeed )
        {
            MoveStart()
            ;
        }else if( m_moving && speed < m_moveSoundStopSpeed )
        {
            MoveStop();
        }

    } 

    void MoveStop()
    {
        m_moving = false;
        
        Debug.Log( "Stop" );
        
        MasterAudio.FadeOutSoundGroupOfTransform( transform , m_moveLoopSound   , m_stopFadeOutTime );
        MasterAudio.FadeOutSoundGroupOfTransform( transform , m_moveAmbientSound    , m_stopFadeOutTime );
    }

    void MoveStart()
    {
        m_moving = true;

        // Clears every sound still playing on this transform, including any fading out from the
        // last stop, before the new ones begin.
        MasterAudio.StopAllSoundsOfTransform( transform );

        if( !string.IsNullOrEmpty( m_moveAmbientSound ) )
        {
            MasterAudio.PlaySound3DAndForget( m_moveAmbientSound , transform, true, m_moveAmbientSoundVolume, null, 0 );
        }





        PlaySoundResult result =  MasterAudio.PlaySound3DFollowTransform( m_moveStartSound , transform, 1.0f, null, 0 );
        
        // If the start sound does not play, no handler is attached and the loop sound never begins
        // during this movement.
        if( result != null && result.ActingVariation != null )
            result.ActingVariation.SoundFinished += ActingVariation_SoundFinished;

    } 

    void ActingVariation_SoundFinished()
    {
        // The loop sound begins only if movement is still going when the start sound ends. A stop
        // in between means no loop sound plays.
        if( m_moving && !string.IsNullOrEmpty( m_moveLoopSound ) )
        {
            MasterAudio.PlaySound3DAndForget( m_moveLoopSound   , transform , true, 1.0f, null, 0 );
        }

    }

    void OnCollisionEnter( Collision col )
    {
        if( col.relativeVelocity.magnitude > m_impactSpeed )
        {
            MasterAudio.PlaySound3DAtVector3AndForget( m_impactSound , col.contacts[0].point);
        }

    }

}

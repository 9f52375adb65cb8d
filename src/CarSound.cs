/*
 * Plays two looping 3D sounds, acceleration and skid, that follow this transform, and fades their
 * volumes each frame from the MovingObject's control input. Sounds are first requested once the
 * component has run for one second. Each sound is requested again on any frame where its variation
 * reference is still null. SetSkidSoundLength forces the skid to sound for a given time while
 * grounded. Disabling stops the sounds on this transform and drops both references.
 */
using UnityEngine;

public class CarSound : MonoBehaviour 
{
	public MovingObject m_movingObject = null;
	public string m_soundAccel;
	public string m_soundSkid;
	
	public float m_skidTurnSpeed = 10;

	private SoundGroupVariation m_soundGroupAccel = null;
	private SoundGroupVariation m_soundGroupSkid = null;
	
	public float m_accVol = 0;
	public float m_skidVol = 0;

	private float m_forcedSkidTime = 0;
	private float m_lifeTime = 0;

	public Vector3 m_for = Vector3.zero;
	public Vector3 m_controlTurnDir = Vector3.zero;
	public float m_magnitude = 0;
	public float m_ang = 0;

	// Use this for initialization
	void Start () 
	{
		if(m_movingObject == null )
		{
			m_movingObject = GetComponent<MovingObject>();
		}
	}
	
	public void SetSkidSoundLength(float time)
	{
		m_forcedSkidTime = time;
	}

	void OnDisable()
	{
		m_soundGroupAccel = null;
		m_soundGroupSkid = null;

		if(MasterAudio.SafeInstance != null )
		{
			MasterAudio.StopAllSoundsOfTransform( transform );
		}		
	}

	// Update is called once per frame
	void Update () 
	{
		m_lifeTime += Time.deltaTime;

		// Waits one second of accumulated frame time before requesting sounds; m_lifeTime is not
		// reset in OnDisable, so re-enabling skips the wait.
		if(m_lifeTime < 1 ) return;


		if(m_soundGroupAccel == null )
		{
			PlaySoundResult result =MasterAudio.PlaySound3DFollowTransform(m_soundAccel,transform,1,null,0,null,false,false);			
			
			if(result == null  ){
				Debug.Log("m_soundAccel null : " + m_soundAccel);
				 m_soundGroupAccel = null ;

				// Returning here also skips the skid update for this frame, and the request is
				// retried on the next frame.
				return;
			}
			else
			{
				m_soundGroupAccel = result.ActingVariation;
				m_soundGroupAccel.AdjustVolume(0);
				
			}
		}

		float magnitude = m_movingObject.m_controlMoveDir.magnitude;

		if( magnitude  >= 0.1f) 
		{
			// Fades at one unit per second, so full volume comes after about one second of input
			// with magnitude 0.1 or more.
			m_accVol = m_accVol + Time.deltaTime * 1f;
		}
		else
		{
			m_accVol = m_accVol - Time.deltaTime * 1f;			
		}
		m_accVol = Mathf.Clamp01 ( m_accVol);
		
		if(m_soundGroupAccel != null )
		{
			m_soundGroupAccel.AdjustVolume (m_accVol  );
		}



		if(m_soundGroupSkid == null )
		{	
			PlaySoundResult resultSkid =MasterAudio.PlaySound3DFollowTransform(m_soundSkid,transform,1,null,0,null,false,false);
			
			if( resultSkid == null )
			{
				 m_soundGroupSkid = null;
				Debug.Log("m_soundGroupSkid null : " + m_soundSkid);
				Debug.LogWarning("Error m_soundGroupSkid");
			}

			if(resultSkid != null 
				&& resultSkid.ActingVariation !=null )
			{
				m_soundGroupSkid = resultSkid.ActingVariation;
			}


			if(m_soundGroupSkid != null )
			{
				m_soundGroupSkid.AdjustVolume(0);
			}
		}
	
		if( (CheckForcedSkidSound() )
		    || (magnitude >  0.7f  // 加速が大きい場合
		    && m_movingObject.m_isGround
		    && GetTurnSpeed() > m_skidTurnSpeed)
		   )
		{
			// Rises ten units per second, reaching full within 0.1 s, and falls 1.8 per second,
			// going silent about 0.56 s after full.
			m_skidVol = m_skidVol + Time.deltaTime * 10f;
		}
		else
		{
			m_skidVol = m_skidVol - Time.deltaTime * 1.8f;
		}
		m_skidVol = Mathf.Clamp01 ( m_skidVol);
		if(m_soundGroupSkid != null )
		{
			m_soundGroupSkid.AdjustVolume ( m_skidVol );
		}
	}
	
	private float GetTurnSpeed()
	{

		return m_movingObject.m_turnAngle;
	}
	
	/// <summary>
	/// Checks the need skid sound.
	/// </summary>
	/// <returns><c>true</c>, if need skid sound was checked, <c>false</c> otherwise.</returns>
	private bool CheckForcedSkidSound()
	{		
		if(m_movingObject.m_isGround )
		{
		
			m_forcedSkidTime -= Time.deltaTime;			
			// Counts down only while grounded; leaving the ground clears any remaining forced
			// time.
			return m_forcedSkidTime > 0;
		}
		m_forcedSkidTime = 0;
		return false;
	
	}
}

/*
 * Spins a wheel model by the MovingObject's move input and leaves skid marks while grounded and
 * turning hard. A mark object is created under this transform when a skid starts and is
 * unparented, staying in the world, when it ends. Once triggered, a skid lasts at least
 * m_skidMarkRemain, or whatever time SetSkidTime gives. DetachSkidMark blocks new marks for 0.2
 * seconds.
 */
using UnityEngine;

public class MotorWheel : MonoBehaviour 
{
	
	public MovingObject m_movingObject =null;
	public GameObject m_wheelObject = null;
	public float m_rotationSpeed = 1000;
	public Vector3 m_rotationAxis = Vector3.zero;

	// Use this for initialization
	void Start () 
	{
		m_movingObject =transform.GetComponentInParent<MovingObject>();	
	}

	
	private float GetTurnSpeed()
	{
		Vector3 fwd = transform.forward;
		Vector3 trDir =m_movingObject.m_controlTurnDir;
		
		fwd.y = trDir.y = 0;

		
		// Input shorter than 0.1 counts as no turn; otherwise the result is the angle in degrees,
		// from 0 to 180, between facing and turn input.
		if( trDir.magnitude <0.1f )
		{
			return 0;
		}

		fwd.Normalize();
		trDir.Normalize();
		
		
		return Vector3.Angle( fwd , trDir );
	}	
	private float GetMoveSpeed()
	{
		return m_movingObject.m_controlMoveDir.magnitude;
	}
	
	public GroundChecker m_groundChecker = null;
	private float m_skidTime = 0;
	private float m_detachTime = 0;

	public GameObject m_skidMarkPrefab = null;
	public GameObject m_currentSkidObject = null;
	public float m_skidMarkRemain = 0.6f;
	public float m_skidMarkSpeed = 0.5f;
	public float m_skidMarkTurnSpeed = 35;	
	
	private bool CheckNeedSkid()
	{	
		if(!m_groundChecker.m_isGround )
		{
			return false;
		}
		// The post-detach pause ends once m_detachTime drops below zero, and it keeps falling
		// every frame after that.
		if(m_detachTime  >= 0 )
		{
			return false;
		}

		if(m_skidTime > 0 )
		{
			//延長
			return true;
		}
		
		if(GetMoveSpeed()> m_skidMarkSpeed && GetTurnSpeed() > m_skidMarkTurnSpeed )
		{
			//延長
			m_skidTime = m_skidMarkRemain ;
			
			return true;
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float moveSpeed = GetMoveSpeed();
		
		//タイヤ回転
		m_wheelObject.transform.Rotate(m_rotationAxis * m_rotationSpeed * moveSpeed * Time.deltaTime ,Space.Self );		
		
		
		//ドリフト表示更新
        UpdateSkid();
	}
	
	/// <summary>
	/// ドリフトの更新
	/// </summary>
	private void UpdateSkid()
	{
		
		m_skidTime -= Time.deltaTime;
		m_detachTime -= Time.deltaTime;
		
		bool needSkid =CheckNeedSkid();
		if(needSkid )
		{
			if(m_currentSkidObject == null )
			{
				m_currentSkidObject = GameObject.Instantiate(m_skidMarkPrefab , m_groundChecker.m_groundPosition,Quaternion.identity) as GameObject;
				
				m_currentSkidObject.transform.parent = transform;
			}

		}
		else if(m_currentSkidObject != null )
		{
			// Unparenting leaves the finished mark in place, so a new one is spawned at the next
			// skid.
			m_currentSkidObject.transform.parent = null;
			m_currentSkidObject = null;
		}
	}
	
	/// <summary>
	/// スキッドマークの分離
	/// </summary>
	public void DetachSkidMark()
	{
		if(m_currentSkidObject != null )
		{
			
			m_currentSkidObject.transform.parent = null;
			m_currentSkidObject = null;
		}
		m_detachTime = 0.2f;
		m_skidTime = 0;
		
	}
	
	public void SetSkidTime(float t)
	{
		m_skidTime = t;
	}

}

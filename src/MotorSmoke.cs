using UnityEngine;

public class MotorSmoke : MonoBehaviour 
{
	/// <summary>
	/// スモークの取り付け位置
	/// </summary>
	public Transform m_targetPosition = null;

	/// <summary>
	/// 地面チェッカーを用います
	/// </summary>
	public bool  m_useGroundChecker = true;
	
	/// <summary>
	/// 地面チェッカー
	/// </summary>
	public GroundChecker m_groundChecker = null;
	
	/// <summary>
	/// スモークプレハブ
	/// </summary>
	public GameObject m_smokePrefab = null;
	private float m_smokeRemainTime = 0;
	
	/// <summary>
	/// 移動操作者
	/// </summary>
	public MovingObject m_movingObject = null;
	
	/// <summary>
	/// スモーク発生 速度
	/// </summary>
	public float m_smokeSpeed = 0.5f;
	
	/// <summary>
	/// スモーク発生 旋回速度
	/// </summary>
	public float m_smokeTurnSpeed  = 15;
	
	/// <summary>
	/// スモーク発生間隔 最小
	/// </summary>
	public float m_smokeIntervalMin = 0.05f;
	
	/// <summary>
	/// スモーク発生間隔 最大
	/// </summary>
	public float m_smokeIntervalMax = 0.15f;
	
	/// <summary>
	/// 発生時間
	/// </summary>
	public float m_smokeRemain= 0.4f;
	
    private float m_smokeTime = 0;

	// Use this for initialization
	void Start () 
	{
		
		if( m_movingObject == null )
		{
			m_movingObject = transform.GetComponentInParent<MovingObject>();
		}
		
		if(m_useGroundChecker )
		{
			if(m_groundChecker == null )
			{
				m_groundChecker = transform.GetComponent<GroundChecker>();
			}
		}
		
	}
	// Update is called once per frame
	void Update () 
	{
		m_smokeRemainTime -= Time.deltaTime;
		
		m_smokeTime -= Time.deltaTime;
		if(m_smokeTime >0 ) return;
		
		if(CheckNeedSmoke() )
		{
			if(m_useGroundChecker )
			{
				GameObject.Instantiate( m_smokePrefab , m_groundChecker.m_groundPosition,Quaternion.identity );
            }
			else
			{
				GameObject.Instantiate( m_smokePrefab , m_targetPosition.position , Quaternion.identity);
			}		

			//時間リセット
            m_smokeTime = Random.Range ( m_smokeIntervalMin , m_smokeIntervalMax );
		}
	}
	
	/// <summary>
	/// 旋回速度の取得
	/// </summary>
	/// <returns>The turn speed.</returns>
	private float GetTurnSpeed()
	{
		Vector3 fwd = transform.forward;
		Vector3 trDir =m_movingObject.m_controlTurnDir;
		
		fwd.y = trDir.y = 0;
		
		
		if( trDir.magnitude <0.1f )
		{
			return 0;
		}
		
		fwd.Normalize();
		trDir.Normalize();
		
		
		return Vector3.Angle( fwd , trDir );
	}
	
	/// <summary>
	/// 移動速度の取得
	/// </summary>
	/// <returns>The move speed.</returns>
	private float GetMoveSpeed()
	{
		return m_movingObject.m_controlMoveDir.magnitude;
	}
	
	/// <summary>
	/// 発生チェック
	/// </summary>
	/// <returns><c>true</c>, if need smoke was checked, <c>false</c> otherwise.</returns>
	private bool CheckNeedSmoke()
	{
		
		if(m_useGroundChecker)
		{
			if(!m_groundChecker.m_isGround )
			{
				return false;
			}
		}
		
		if(m_smokeRemainTime > 0 )
		{
			//スモーク延長中
			return true;
		}
		
		if(GetMoveSpeed()> m_smokeSpeed && GetTurnSpeed() > m_smokeTurnSpeed )
		{
			//延長
            m_smokeRemainTime = m_smokeRemain;
			
			return true;
		}
		return false;
	}
}

/*
 * Moves a CharacterController object by adding several velocity sources together, each with its
 * own decay. Update reads input when m_useControl is set, turns it into move and turn directions,
 * tracks air time, then rotates the object and moves it by m_curVelocity plus m_overlapAdj.
 * FixedUpdate integrates the velocity: move power speeds up along m_moveDir and is capped at the
 * move speed, gravity applies only off the ground, push power decays, and extern power is added
 * once and then cleared. MotorUtil writes m_overlapAdj and m_pushPower from its overlap pass, and
 * the first Motor to Start creates a MotorUtil if the scene has none.
 */
using UnityEngine;

public class Motor : MonoBehaviour
{
	public MotorData		m_motorData = new MotorData();

	public bool				m_testControl;
	public bool				m_useControl;
	public bool				m_useTargetPosition;
	public Vector3			m_targetPosition = Vector3.zero;

	[HideInInspector]
	public CharacterController m_charControl;

	// velocity
	public Vector3			m_curVelocity;
	public Vector3			m_movePower;
	public Vector3			m_pushPower;
	public Vector3			m_jumpPower;
	/// <summary>
	/// One-shot velocity that the next UpdateVelocity adds without scaling by DT and then resets to
	/// zero, so Jump(5) adds exactly 5 upward once.
	/// </summary>
	public Vector3			m_externPower;
	/// <summary>
	/// Separation velocity written by MotorUtil and by kinematic hits. It is added only to the
	/// per-frame move delta and never folded into m_curVelocity.
	/// </summary>
	public Vector3			m_overlapAdj;

	// etc
	public float			m_dampMoveFreeze = 1.0f;
	/// <summary>
	/// Counts down by the fixed step. While it is positive, m_movePower is multiplied by
	/// m_dampMoveFreeze on every fixed step.
	/// </summary>
	public float			m_moveFreezeTime;
	private float			m_airTime;
	private bool			m_bGround;

	public Vector3			m_controlMoveDir = Vector3.zero;
	public Vector3			m_controlTurnDir = Vector3.zero;
	public Vector3			m_moveDir = Vector3.zero;
	public Vector3			m_turnDir = Vector3.zero;
	
	/// <summary>
	/// Shared by all Motors, so only one MotorUtil is looked up or created.
	/// </summary>
	static private MotorUtil m_motorUtil = null;

	public bool IsGround { get { return m_charControl.isGrounded; } }
	public float AirTime { get { return m_airTime; } }

	public void AddExternVelocity( Vector3 velocity )
	{
		m_externPower += velocity;
	}
	public void AddExternVelocity( float x, float y, float z )
	{
		m_externPower.x += x;
		m_externPower.y += y;
		m_externPower.z += z;
	}

	public void Jump( )
	{
		AddExternVelocity( Vector3.up * m_motorData.m_jumpPower );
	}
	public void Jump( float power )
	{
		AddExternVelocity( Vector3.up * power );
	}

	static Vector3 m_controlDir = new Vector3();
	/// <summary>
	/// Reads the camera-relative "Move" axis from GameInput on every access. The static field is
	/// only a scratch copy.
	/// </summary>
	static public Vector3 GetControlDir { get { 
			m_controlDir = Singleton<GameInput>.Instance.GetAxisCam( "Move" );
			return m_controlDir; } }

	public Vector3 CenterPosition { get  { return m_charControl.bounds.center; } }

	public void SetTargetPosition( Vector3 pos )
	{
		m_useTargetPosition = true;
		m_targetPosition = pos;
	}

	/// <summary>
	/// Makes the given object the only Motor driven by input, adding a Motor to it if it has none.
	/// </summary>
	static public void TestControl( GameObject gameObject )
	{
		Motor[] motors = FindObjectsOfType<Motor>();
		foreach( Motor motor in motors )
		{
			motor.m_useControl = false;
		}

		Motor selectMotor = gameObject.GetComponent<Motor>();
		if( selectMotor == null ) selectMotor = gameObject.AddComponent<Motor>();

		selectMotor.m_useControl = true;
	}

	// Use this for initialization
	void Start () {
		if( m_motorUtil == null )
		{
			m_motorUtil = FindObjectOfType<MotorUtil>();
			if( m_motorUtil == null )
			{
				GameObject obj = new GameObject( "[MotorUtil]" );
				m_motorUtil = obj.AddComponent<MotorUtil>();
			}
		}

		m_charControl = GetComponent<CharacterController>();
	}

	// Update is called once per frame
	void Update () 
	{
		m_moveDir = Vector3.zero;
		m_turnDir = Vector3.zero;

		if( m_useControl )
		{
			m_controlMoveDir = GetControlDir;
			// jump
			if(    Singleton<GameInput>.Instance.GetButton("Jump") > 0
				|| Input.GetButtonDown( "Jump" ) )
			{
				// Only fires the Animator's Jump trigger, and only when grounded and not rising.
				// No velocity is added here, and an Animator must be present.
				if( IsGround && m_curVelocity.y <= 0.0f )
				{
					Animator anim = GetComponent<Animator>();
					anim.SetTrigger( "Jump" );
				}
			}
		}
		
		// A squared threshold of 0.01 means an input length of 0.1. With input, the object faces
		// where it moves. Without it, the object faces m_controlTurnDir.
		if( m_controlMoveDir.sqrMagnitude > 0.01f )
		{
			m_controlMoveDir = Vector3.ClampMagnitude( m_controlMoveDir, 1.0f );
			m_moveDir = m_controlMoveDir;
			m_moveDir.Normalize();
			m_turnDir = m_moveDir;
		}
		else
		{
			m_controlTurnDir = Vector3.ClampMagnitude( m_controlTurnDir, 1.0f );
			m_turnDir = m_controlTurnDir;
			m_turnDir.Normalize();
		}
		
		float DT = Time.deltaTime;
		if( IsGround )	m_airTime = 0.0f;
		else			m_airTime += DT;

		ApplyTurn( DT );
		ApplyPosition( DT );
	}

	void FixedUpdate() 
	{
		float DT = Time.fixedDeltaTime;

		if( m_testControl )
		{
			m_testControl = false;

			TestControl( gameObject );
		}

		m_moveFreezeTime -= DT;
		UpdateVelocity( DT );

		// Fades directions that were set externally rather than read from input. With damp 10 and
		// DT 0.02, each step keeps 80%.
		Damp( ref m_controlMoveDir, 10.0f, DT );
		Damp( ref m_controlTurnDir, 10.0f, DT );
	}

	void ApplyTurn( float DT )
	{
		// The turn speed is a maximum angle per second in radians, as RotateTowards expects.
		// Zeroing y keeps the object upright.
		float DAngle = m_motorData.m_turnSpeed * DT;

		Vector3 dir = Vector3.RotateTowards( transform.forward, m_turnDir, DAngle, 0.0f );
		dir.y = 0.0f;
		dir.Normalize();
		transform.rotation = Quaternion.LookRotation( dir, Vector3.up );
	}

	void ApplyPosition( float DT )
	{
		Vector3 delta = (m_curVelocity + m_overlapAdj) * DT;

		// Skips negligible moves. The CharacterController's grounded state comes from its last
		// Move.
		if( delta.sqrMagnitude > 0.00001f )
			m_charControl.Move( delta );
	}

	bool CheckGround() {
		m_bGround = m_charControl.isGrounded;
		return m_bGround;
	}

	void UpdateVelocity( float DT )
	{
		bool bGround = CheckGround();
		
		// 파워들은 방향성분에는 속력계수가 곱해진것을 누적합
		// DT는 사실상 아래에서만 곱해서 영향을 미침
		
		MotorData data = m_motorData;
	
		// 제어력 작용
		if( m_moveDir.sqrMagnitude > 0.00001f )
		{
			// on ground
			if( bGround ) 	m_movePower += m_moveDir * data.m_moveSpeed * data.m_moveAccel * DT;
			// on sky
			else			m_movePower += m_moveDir * data.m_moveSpeed * data.m_moveAccel * DT * data.m_moveSpeedFlyScale;
		}
		// 운동력한계 걸어주기
		m_movePower = Vector3.ClampMagnitude( m_movePower, data.m_moveSpeed );

		// 큰스탑 무시
		if( m_moveFreezeTime > 0 )
			m_movePower *= m_dampMoveFreeze;

		// 중력, 지면에서는 slope보정
		Vector3 gravity = Vector3.zero;
		if( !bGround )	gravity = data.m_gravity;
		else			gravity.y -= 0.001f;

		// 속도 갱신
		m_curVelocity += (m_movePower + gravity + m_pushPower) * DT + m_externPower;

		// 파워값 손실
		Damp( ref m_movePower,  data.m_dampMove, DT );
		Damp( ref m_pushPower,  data.m_dampPush, DT );
		float damp = bGround ? data.m_dampVelocityGround : data.m_dampVelocityFly;
		Damp( ref m_curVelocity,  damp, DT );

		// extern power 초기화, 외력은 항상 고려되어서는 안되겠지
		m_externPower.Set( 0,0,0 );
	}

	public bool IsTurning()
	{
		// check dir
		float dot  = Vector3.Dot( transform.forward, m_controlMoveDir );
		// Also returns true when m_controlMoveDir is zero or short, because the dot product then
		// falls below 0.99.
		return dot < 0.99f;
	}

	void Damp( ref Vector3 velocity, float damp, float dt )
	{
		// Removes the fraction min(dt*damp, 1). Damp 10 at dt 0.02 removes 20%, and damp*dt of 1
		// or more zeroes the vector. Vectors shorter than about 0.003 snap to zero.
		dt = Mathf.Min( dt * damp, 1.0f );
		velocity = velocity - velocity * dt;
		if( velocity.sqrMagnitude < 0.00001f )
			velocity = Vector3.zero;
	}

	public bool CheckOverlapped( Motor other )
	{
		// Compares horizontal distance with the sum of the radii, then needs the bounds to
		// intersect, which also checks vertical overlap.
		Vector3 diff = m_charControl.bounds.center - other.m_charControl.bounds.center;
		diff.y = 0.0f;
		float dist = m_charControl.radius + other.m_charControl.radius;

		if( diff.sqrMagnitude > dist * dist )
			return false;
		if( diff.magnitude > dist )
			return false;
		return m_charControl.bounds.Intersects( other.m_charControl.bounds );
	}

	public bool CheckOverlapped( Vector3 pos, float radius )
	{
		// Horizontal test only, and touching exactly at the combined radius does not count.
		Vector3 diff = m_charControl.bounds.center - pos;
		diff.y = 0.0f;
		float dist = m_charControl.radius + radius;

		return diff.magnitude < dist;
	}

	public void SetMoveFreeze( float ratio, float time )
	{
		m_dampMoveFreeze	= ratio;
		m_moveFreezeTime	= time;
	}

	
	void OnControllerColliderHit( ControllerColliderHit hit )
	{
		Rigidbody body = hit.collider.attachedRigidbody;

		if( body == null )
			return;

		if( body.isKinematic )
		{
			// plane이면 패스
			if( body.tag == "Platform" )
			{
				return;
			}

			// Pushes back out of a kinematic non-Platform body along the contact normal by the
			// distance moved.
			m_overlapAdj += hit.normal * hit.moveLength;

			return;
		}

		// 여기부턴 kinetic에만 적용

		// 데미지 메시지 보내기
		hit.gameObject.BroadcastMessage( "OnHitMotor", this, SendMessageOptions.DontRequireReceiver );

		// 너무 오버한애 보정
		if( hit.moveDirection.y < -0.3f )
			return;

		// The body gets the horizontal move direction at twice its length as a new velocity.
		Vector3 force = new Vector3( hit.moveDirection.x, 0.0f, hit.moveDirection.z );
		body.velocity = force * 2;
	}

	void OnCollisionEnter(Collision col) {
		Debug.Log( "OnCollisionEnter : " + col.gameObject.name );
	}
	void OnCollisionStay(Collision other) {
		Debug.Log( "OnCollisionStay : " + other.gameObject.name );
	}
}

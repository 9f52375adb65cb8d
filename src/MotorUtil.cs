/*
 * A scene-wide helper, run each physics step (or each frame when m_fixedUpdate is false), that
 * finds every Motor and resolves horizontal overlaps in pairs. It writes separation into
 * m_overlapAdj and trades velocity into m_pushPower, and each Motor reads both when it updates. It
 * also provides static velocity-damping helpers, a collision response and an explosion impulse.
 */
using UnityEngine;

public class MotorUtil : MonoBehaviour
{
	public int m_collisionCount;
	public bool m_fixedUpdate = true;

	public float m_radiusScale = 1.1f;
	public float m_heightScale = 0.6f;

	public float m_overlappedAdjScale = 0.45f;
	public float m_overlappedAdjAdd = 0.3f;
	public float m_overlappedPush = 0.7f;
	public float m_dampOverlapAdj = 10.0f;

	void Update () {
		if( !m_fixedUpdate ) UpdateCollision();
	}

	void FixedUpdate() {
		if( m_fixedUpdate ) UpdateCollision();
	}

	public void UpdateCollision()
	{
		// Uses the fixed step even when run from Update.
		float DT = Time.fixedDeltaTime;

		m_collisionCount = 0;
		Motor[] motors = FindObjectsOfType<Motor>();
		// j starts at i + 1, so each pair is handled once.
		for( int i = 0; i < motors.Length; ++i )
		{
			Motor a = motors[ i ];

			if( a.m_charControl == null )
				continue;

			Vector3 cpa = a.m_charControl.bounds.center;
			cpa.y = 0.0f;

			for( int j = i + 1; j < motors.Length; ++j )
			{
				Motor b = motors[ j ];

				if( b.m_charControl == null )
					continue;	

				if( a.CheckOverlapped( b ) == false )
					continue;

				m_collisionCount++;

				Vector3 cpb = b.m_charControl.bounds.center;
				cpb.y = 0.0f;

				// With radii 0.5 and scale 1.1, dd is 1.1. At dist 0.8 the push is (0.3 + 0.3) *
				// 0.45 = 0.27, from b toward a. Coincident centers normalize to zero and get no
				// push.
				float dist =  Vector3.Distance( cpa, cpb );
				float dd = a.m_charControl.radius * m_radiusScale + b.m_charControl.radius * m_radiusScale;

				Vector3 project = cpa - cpb;
				project.y = 0.0f;
				project = Vector3.Normalize( project );
				project *= (Mathf.Abs( dd - dist ) + m_overlappedAdjAdd) * m_overlappedAdjScale;

				a.m_overlapAdj += project;
				b.m_overlapAdj += -project;
				
				// Each motor is pushed by the other's velocity.
				a.m_pushPower += b.m_curVelocity * m_overlappedPush;
				b.m_pushPower += a.m_curVelocity * m_overlappedPush;
			}

			// Each motor is damped once per pass, in the outer loop where it is a.
			Damp( ref a.m_overlapAdj, m_dampOverlapAdj, DT );
		}
	}

	/// <summary>
	/// Both masses are 1, so each body's own normal part cancels, it takes 0.75 of the other's
	/// normal part, and it keeps half its tangential part. If a hits a resting b at 4, a keeps no
	/// normal speed and b gets 3.
	/// </summary>
	static public void CollisionResponse( Motor a, Motor b )
	{
		// http://archive.gamedev.net/archive/reference/programming/features/collision/page2.html#section5

		Vector3 n = a.m_charControl.bounds.center - b.m_charControl.bounds.center;
		n.Normalize();

		// [출처] [Unity] 2D 물체 충돌 반응 또는 궤적 반사 알고리즘
		// 선형운동량 '질량 * 속도' 원리를 이용.
		// 입사각 VelocityI 과 법선벡터을 이용하여 수평 방향 입사속도와 수직 방향 입사 속도를 구한다. 
		Vector3 Ua = a.m_curVelocity;
		Ua.y = 0.0f;
		// 벡터 내적 : 두 벡터의 가로, 세로의 곱의 합.
		float Xa = Vector3.Dot( n, Ua );
		//수평 방향 입사속도
		Vector3 UaN = n * Xa;
		//수직 방향 입사속도
		Vector3 UaT = Ua - UaN;
		// 질량
		float  ma = 1.0f;

		n *= -1.0f;
		Vector3 Ub = b.m_curVelocity;
		Ub.y = 0.0f;
		float Xb = Vector3.Dot( n, Ub );
		Vector3 UbN = n * Xb;
		Vector3 UbT = Ub - UbN;
		float mb = 1.0f;

		// 각 객체의 반발계수에 의존하나 반사계수로 0~1 사이의 값을 가지는 것이 일반적. 
		a.m_curVelocity = UaN * ( ma - mb ) / ( ma + mb ) + UbN *  (1.5f * mb) / (ma + mb) + UaT * (0.5f);
		b.m_curVelocity = UaN * (1.5f * ma) / (ma + mb)   + UbN * ( mb - ma ) / (ma + mb) + UbT * (0.5f);
	}


	/// <summary>
	/// Decays velocity per millisecond by 1 - strength/1000. Strength 10 and DT 0.02 give 0.99^20,
	/// about 0.818. It returns the integrated travel times 0.06.
	/// </summary>
	static public Vector3 SpringDampen( ref Vector3 velocity, float strength, float DT )
	{
		if( DT > 1.0f )
			DT = 1.0f;

		float vv = 1.0f - strength * 0.001f;
		int times = Mathf.RoundToInt( DT * 1000.0f );
		float nv = Mathf.Pow( vv, times );
		Vector3 distance = velocity * ( ( nv - 1.0f ) / Mathf.Log( vv ) );
		velocity = velocity * nv;

		return distance * 0.06f;
	}

	static public void Damp( ref Vector3 velocity, float damp, float dt )
	{
		dt = Mathf.Min( dt * damp, 1.0f );
		velocity = velocity - velocity * dt;
		if( velocity.sqrMagnitude < 0.00001f )
			velocity = Vector3.zero;
	}

	static public void Damp2( ref Vector3 velocity, float damp, float DT )
	{
		// Shrinks the length linearly by damp*DT, so a length of 5 with damp 10 and DT 0.02
		// becomes 4.8. Shorter vectors become zero.
		damp *= DT;
		float mag  = velocity.magnitude;

		if( mag < damp )
		{ 
			velocity.Set( 0,0,0 );
			return;
		}

		mag -= damp;
		velocity = velocity.normalized * mag;
	}

	/// <summary>
	/// Every Motor overlapping the circle, except ignoreMotor, gets a one-shot impulse of length
	/// force pointing from pos to its center.
	/// </summary>
	static public void AddExplosionForce( float force, Vector3 pos, float radius, Motor ignoreMotor )
	{
		Motor[] motors = FindObjectsOfType<Motor>();
		Vector3 dir = Vector3.zero;
		foreach( Motor motor in motors )
		{
			if( motor == ignoreMotor )
				continue;

			if( motor.CheckOverlapped( pos, radius ) )
			{
				dir = motor.CenterPosition - pos;
				dir.Normalize();
				motor.AddExternVelocity( dir * force );
			}
		}
	}
}

/*
 * Drives the animator from a Motor each frame: move speed, turn angle while standing, vertical
 * velocity, ground state and air time. It also handles attack input and clears the Jump trigger
 * once the Jump state settles. LateUpdate zeroes "Attack" each frame, so an attack index lasts one
 * frame. Named handlers act on this Motor or push nearby Motors.
 */
using UnityEngine;

[RequireComponent(typeof(Motor))]
[RequireComponent(typeof(Animator))]
public class SpiderControl : MonoBehaviour {
	private Animator m_animator;
	private AnimatorStateInfo m_currentBaseState;
	private static int idleState = Animator.StringToHash("Base Layer.Idle");
	private static int jumpState = Animator.StringToHash("Base Layer.Jump");

	private Motor m_motor;

	public bool m_useContorl = true;
	public GameObject m_goalFx;
	public float animSpeed = 1f;

	private EventSounds m_audio;

	private void Start() {
		m_animator = GetComponent<Animator>();
		m_motor = GetComponent<Motor>();

		// With exactly two layers, the second layer gets full weight.
		if (m_animator.layerCount == 2)
			m_animator.SetLayerWeight(1, 1f);

		m_animator.speed = animSpeed;
	}

	private void Update() {
		m_currentBaseState = m_animator.GetCurrentAnimatorStateInfo(0);	// 이 시점에서의 base layers의 state정보
		float moveSpeed = m_motor.m_movePower.magnitude;
		float turnSpeed = 0f;
		
		// The turn angle is sent only when nearly stationary. For example, facing +Z with turn
		// direction +X gives 90, and angles of 0.2° or less send 0.
		if (moveSpeed < 0.01f && m_motor.m_controlTurnDir.magnitude > 0.01f) {
			Vector3 fwd = this.transform.forward;
			Vector3 trDir = m_motor.m_controlTurnDir; // 이동방향 
			fwd.y = trDir.y = 0f;
			fwd.Normalize();
			trDir.Normalize();
			
			float turn = Vector3.Angle(fwd, trDir);
			
			if (turn > 0.2f) {
				turnSpeed = turn;
			}
		}

		m_animator.SetFloat("TurnSpeed", turnSpeed);
		// Move power is scaled by 0.2, so a magnitude of 5 gives Speed 1.
		m_animator.SetFloat("Speed", moveSpeed * 0.2f);
		m_animator.SetFloat("VelocityY", m_motor.m_curVelocity.y);
		m_animator.SetBool("Ground", m_motor.IsGround);
		m_animator.SetFloat("AirTime", m_motor.AirTime);

		// Gated by the Motor's m_useControl, not this component's m_useContorl.
		if (m_motor.m_useControl) {
			if (Input.GetKeyDown(KeyCode.Z) || Singleton<GameInput>.Instance.GetButton("Attack") > 0) {
				OnControlAttack(1);
			}
		}

		if (m_currentBaseState.nameHash == jumpState && !m_animator.IsInTransition(0)) {
			m_animator.ResetTrigger("Jump"); //jump bool값을 리셋합니다.
		}

		if (m_currentBaseState.nameHash == idleState) {
		}
	}

	/// <summary>
	/// The value holds only until this frame's LateUpdate resets it.
	/// </summary>
	private void OnControlAttack(int index) {
		m_animator.SetInteger("Attack", index);
	}

	/// <summary>
	/// Sets the trigger and applies the jump immediately, unlike Event_Jump, which only applies the
	/// jump.
	/// </summary>
	private void DoJump() {
		m_animator.SetTrigger("Jump");
		m_motor.Jump();
	}

	private void Event_Jump() {
		m_motor.Jump();
	}

	private void Event_MoveFreeze(float time) {
		m_motor.SetMoveFreeze(0f, time);
	}

	private void Event_Attack() {
		// A sphere of radius 1 centred 1 unit ahead. Each other collider whose GameObject has a
		// Motor adds 20 units/s forward, so a Motor object with two colliders is pushed twice.
		Collider[] cs = Physics.OverlapSphere(transform.position + (transform.forward * 1f), 1f);

		foreach (Collider one in cs) {
			if (one.gameObject == this.gameObject)
				continue;

			Motor mot = one.GetComponent<Motor>();

			if (mot != null) {
				mot.m_curVelocity += transform.forward * 20f;
			}
		}
	}
	
	private void LateUpdate() {
		// 인풋을 서로 번갈아서 한프레임씩만 사용하도록 처리.
		m_animator.SetInteger("Attack", 0);
	}

	private void OnPlayerGoal() {
		Instantiate(m_goalFx, transform.position, Quaternion.identity);
	}

	private void OnSound(string sound) {
		// Footsteps are dropped while airborne. EventSounds is fetched on first use and cached,
		// and it is looked up again on each call while missing.
		if (sound == "FootStep" &&  m_motor.IsGround == false) {
			return;
		}

		if (m_audio == null) {
			m_audio = this.GetComponent<EventSounds>();
		}

		if (m_audio != null) {
			m_audio.ReceiveEvent(sound, this.transform.position);
		}
	}
}

/*
 * Turns player input into movement, jump and attack requests on a sibling MovingObject and
 * Animator, then feeds the MovingObject's state back into animator parameters every frame. Update
 * first reads the base-layer state, then runs input, animator parameter setup and curve sync in
 * that order, and subclasses replace those virtual hooks. Static helpers scan the scene for every
 * instance and cycle through them by their position in the array FindObjectsOfType returns.
 * Private handlers such as Event_Jump, OnCharDied and OnSound have no callers here and are reached
 * by name through Unity messaging.
 */
using UnityEngine;

public class CharacterControlNormal : MonoBehaviour {
	public bool m_enableInput = true;
	/// <summary>
	/// Full path hash, compared against AnimatorStateInfo.nameHash to tell whether the base layer
	/// is currently in the Jump state.
	/// </summary>
	static int jumpState = Animator.StringToHash("Base Layer.Jump");
	static int hashGround = Animator.StringToHash("Ground");                //----animator 파라메터 해쉬 
	static int hashAirTime = Animator.StringToHash("AirTime");
	static int hashVelocityY = Animator.StringToHash("VelocityY");
	static int hashSpeed = Animator.StringToHash("Speed");
	static int hashTurnSpeed = Animator.StringToHash("TurnSpeed");
	static int hashStopTime = Animator.StringToHash("StopTime");

	public float m_attackPushForce = 20f;
	public GameObject m_goalFx;
	public string m_slidingSound = string.Empty;
	
	protected Animator m_animator;
	protected MovingObject m_movingObject;
	protected AnimatorStateInfo m_currentBaseState;		// 현재 state
	protected EventSounds m_eventSound;

	public static CharacterControlNormal[] GetAll() {
		// Scans the whole scene on every call, so each static helper below pays that cost, and the
		// result holds active instances only.
		return FindObjectsOfType(typeof(CharacterControlNormal)) as CharacterControlNormal[];
	}

	/// <summary>
	/// Returns the position of cur in the GetAll array, or -1 when cur is null, inactive or
	/// destroyed.
	/// </summary>
	public static int GetIndexCount(CharacterControlNormal cur) {
		CharacterControlNormal[] allChars = GetAll();
		int i = 0;

		foreach (CharacterControlNormal one in allChars) {
			if (one == cur)
				return i;

			i++;
		}

		return -1;
	}

	public static CharacterControlNormal GetIndex(int index) {
		CharacterControlNormal[] allChars = GetAll();

		if (index < 0) {
			Debug.LogError("error index : " + index);
			return null;
		}

		if (index >= allChars.Length) {
			Debug.LogError("error index : " + index);
			return null;
		}

		return allChars[index];
	}

	/// <summary>
	/// Cycles with wraparound: with three instances, index 0 gives list[1] and index 2 gives
	/// list[0]. GetAll runs twice here, so the index from GetIndexCount must match the order of the
	/// second array.
	/// </summary>
	public static CharacterControlNormal GetNext(CharacterControlNormal cur) {
		int curIndex = GetIndexCount(cur);

		if (curIndex == -1)
			return null;

		CharacterControlNormal[] list = GetAll();

		if (list.Length == 1 || curIndex == list.Length - 1)
			return list[0];
		
		return list[curIndex + 1];
	}

	/// <summary>
	/// Returns an empty array when no instance has input enabled.
	/// </summary>
	public static CharacterControlNormal[] GetEnabledInputList() {
		CharacterControlNormal[] list = GetAll();
		System.Collections.Generic.List<CharacterControlNormal> valid = new System.Collections.Generic.List<CharacterControlNormal>();

		foreach (CharacterControlNormal one in list) {
			if (one.m_enableInput)
				valid.Add(one);
		}

		return valid.ToArray();
	}

	private void Start() {
		// Components are fetched once, and Update uses m_animator and m_movingObject without null
		// checks, so both must sit on the same GameObject.
		m_animator = GetComponent<Animator>();
		m_movingObject = GetComponent<MovingObject>();
		m_eventSound = GetComponent<EventSounds>();
		
		// Runs after the components are cached, so overrides can already use them.
		OnStart();
	}

	protected virtual void OnStart() {
	}

	public void Update() {
		m_currentBaseState = m_animator.GetCurrentAnimatorStateInfo(0);	// 이 시점에서의 base layers의 state정보

		// Input runs before parameter setup because OnSetupAniParam reads m_controlMoveDir, which
		// OnUpdateInput writes in the same frame.
		OnUpdateInput();
		OnSetupAniParam();
		OnSyncAniParam();

		UpdateSound();
	}

	/// <summary>
	/// Besides turning input off, zeroes the move and turn directions so the MovingObject stops
	/// acting on the last input.
	/// </summary>
	private void DisableInput() {
		m_enableInput = false;
		m_movingObject.ControlMoveDir = Vector3.zero;
		m_movingObject.ControlTurnDir = Vector3.zero;
	}

	/// <summary>
	/// Copies a value only while an animation curve drives that parameter. Otherwise the
	/// MovingObject scales keep whatever they had.
	/// </summary>
	protected virtual void OnSyncAniParam() {
		if (m_animator.IsParameterControlledByCurve("MoveSpeedScale")) {
			m_movingObject.m_moveSpeedScale = m_animator.GetFloat("MoveSpeedScale");
		}

		if (m_animator.IsParameterControlledByCurve("TurnSpeedScale")) {
			m_movingObject.m_turnSpeedScale = m_animator.GetFloat("TurnSpeedScale");
		}
	}

	protected virtual void OnUpdateInput() {
		if (m_enableInput == false)
			return;

		// GetButton is true on every frame the button is held, so OnColtrolJump runs each of those
		// frames and its own state checks limit re-triggering.
		bool jump = (Input.GetButton("Jump") || Singleton<GameInput>.Instance.GetButton("Jump") > 0);
		Vector3 moveDir = Singleton<GameInput>.Instance.GetAxisCam("Move");
		m_movingObject.ControlMoveDir = moveDir;

		if (jump) {
			OnColtrolJump();
		}

		// Z/X/C/V or the matching GameInput buttons map to attack indices 1 to 4. If several fire
		// in one frame, the last check wins because each overwrites "Attack".
		if (Input.GetKeyDown(KeyCode.Z) || Singleton<GameInput>.Instance.GetButton("Attack") > 0) {
			OnControlAttack(1);
		}

		if (Input.GetKeyDown(KeyCode.X) || Singleton<GameInput>.Instance.GetButton("Skill1") > 0) {
			OnControlAttack(2);
		}

		if (Input.GetKeyDown(KeyCode.C) || Singleton<GameInput>.Instance.GetButton("Skill2") > 0) {
			OnControlAttack(3);
		}

		if (Input.GetKeyDown(KeyCode.V) || Singleton<GameInput>.Instance.GetButton("Skill3") > 0) {
			OnControlAttack(4);
		}
	}

	protected virtual void OnSetupAniParam() {
		m_animator.SetBool(hashGround, m_movingObject.m_isGround);
		m_animator.SetFloat(hashAirTime, m_movingObject.m_airTime);
		m_animator.SetFloat(hashVelocityY, rigidbody.velocity.y);
		// Speed is damped over 0.02 s and TurnSpeed over 0.1 s. TurnSpeed is the turn angle in
		// degrees times 0.02, so a 90° turn sends 1.8.
		m_animator.SetFloat(hashSpeed, m_movingObject.m_controlMoveDir.magnitude, 0.02f, Time.deltaTime);
		m_animator.SetFloat(hashTurnSpeed, GetTurnSpeed() * 0.02f, 0.1f, Time.deltaTime);
		m_animator.SetFloat(hashStopTime, m_movingObject.m_stopTime);
		
		if (m_movingObject.m_isGround == false) {
			if (rigidbody.velocity.y > 0)                           //---상승중
				m_animator.ResetTrigger("Jump");							//---trigger 만 사용했을 시 점프중 애니메이션이 제때 전환되지않아 부자연스럽게 보임
		}

		if (m_currentBaseState.nameHash == jumpState && !m_animator.IsInTransition(0)) {
			m_animator.ResetTrigger("Jump"); //jump bool값을 리셋합니다.
		}
	}

	/// <summary>
	/// Flattens both vectors onto the XZ plane and returns the unsigned angle (0 to 180). For
	/// example, forward +Z with turn direction +X gives 90.
	/// </summary>
	private float GetTurnSpeed() {
		Vector3 fwd = this.transform.forward;
		
		Vector3 trDir = m_movingObject.m_controlTurnDir;
		fwd.y = trDir.y = 0f;
		
		// Returns 0 below this threshold so a near-zero vector is never normalized.
		if (trDir.magnitude < 0.1f)
			return 0f;
		
		fwd.Normalize();
		trDir.Normalize();
		
		return Vector3.Angle(fwd, trDir);
	}

	private void ResetControlAttack() {
		m_animator.SetInteger("Attack", 0);
	}

	/// <summary>
	/// Invoke with a 0.001 s delay fires on a later frame, so the animator sees the attack index
	/// for about one frame before it goes back to 0.
	/// </summary>
	protected virtual void OnControlAttack(int index) {
		m_animator.SetInteger("Attack", index);
		Invoke("ResetControlAttack", 0.001f);		
	}

	/// <summary>
	/// Outside the Jump state, a jump is allowed on ground or while falling faster than 4 units/s
	/// (for example, velocity.y = -5 in the air triggers). Inside it, a jump needs ground contact
	/// with m_groundTime above 0.
	/// </summary>
	protected virtual void OnColtrolJump() {
		if (m_currentBaseState.nameHash != jumpState) {
			if (m_movingObject.m_isGround || rigidbody.velocity.y < -4f) {
				m_animator.SetTrigger("Jump");
			}
		}
		else if (m_movingObject.m_isGround && m_movingObject.m_groundTime > 0) {
			m_animator.SetTrigger("Jump");
		}
	}

	private void Event_MoveFreeze(float time) {
	}

	/// <summary>
	/// Applies the actual jump impulse. The animator trigger alone does not move the body.
	/// </summary>
	private void Event_Jump() {
		m_movingObject.Jump();
	}

	private void OnCharDied() {
		m_enableInput = false;
	}

	private void OnPlayerGoal() {
		Instantiate(m_goalFx, transform.position, Quaternion.identity);
	}

	private void OnSound(string sound) {
		// Footsteps are dropped while airborne.
		if (sound == "FootStep" && m_movingObject.m_isGround == false) {
			return;
		}

		// EventSounds is optional, and sounds are skipped when it is missing.
		if (m_eventSound != null) {
			m_eventSound.ReceiveEvent(sound, this.transform.position);
		}
	}

	private void UpdateSound() {
	}
}

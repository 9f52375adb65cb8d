/*
 * A car variant of the normal controller that keeps only movement, jump and the first attack.
 * Jumping also detaches skid marks from every MotorWheel found under the object at start.
 */
using UnityEngine;

public class CharaterControlCar : CharacterControlNormal {
	private MotorWheel[] m_wheels;

	protected override void OnStart() {
		base.OnStart();

		// Gathered once, so wheels added later are not included.
		m_wheels = GetComponentsInChildren<MotorWheel>(true);	// true -> 비활성 오브젝트도 포함
	}

	protected override void OnUpdateInput() {
		if (m_enableInput == false)
			return;

		bool jump = (Input.GetButton("Jump") || Singleton<GameInput>.Instance.GetButton("Jump") > 0);
		Vector3 moveDir = Singleton<GameInput>.Instance.GetAxisCam("Move");
		m_movingObject.ControlMoveDir = moveDir;

		if (jump) {
			OnColtrolJump();
		}

		if (Input.GetKeyDown(KeyCode.Z) || Singleton<GameInput>.Instance.GetButton("Attack") > 0) {
			OnControlAttack(1);
		}
	}

	/// <summary>
	/// Unlike the base version, there is no airborne or mid-jump re-trigger. A jump needs ground
	/// contact with m_groundTime above 0.
	/// </summary>
	protected override void OnColtrolJump() {
		if (m_movingObject.m_isGround && m_movingObject.m_groundTime > 0) {
			m_animator.SetTrigger("Jump");
			DetachSkidMark();
		}
	}

	private void DetachSkidMark() {
		foreach (MotorWheel one in m_wheels) {
			one.DetachSkidMark();
		}
	}

	private void SetSkidMark(float time) {
		foreach (MotorWheel one in m_wheels) {
			// Each wheel gets its own jitter of ±0.1 s. For example, time 1 gives each wheel a
			// value between 0.9 and 1.1.
			one.SetSkidTime(time + Random.Range(-0.1f, 0.1f));
		}
	}

	private void Evnet_Land() {
	}
}

/*
 * While airborne and falling, each physics step attacks a sphere at m_offset in local space. A hit
 * with a damage amount of 0 or more bounces the character up through MovingObject.Jump and can
 * cross-fade to m_action.
 */
using UnityEngine;

// 아래로 낙하중일 때 공격을 하고 상대방에게 데미지를 주면 다시 점프를 할 수 있는 공격.

public class JumpAttack : MonoBehaviour {
	private BattleObject m_battle;
	private MovingObject m_movObject;
	private Animator m_ani;

	public Vector3 m_offset = Vector3.zero;
	public float m_radius = 1f; 
	public string m_action;
	
	private void Start() {
		m_battle = GetComponent<BattleObject>();
		m_movObject = GetComponent<MovingObject>();
		m_ani = GetComponent<Animator>();
	}

	private void FixedUpdate() {
		if (m_battle == null || rigidbody == null)
			return;

		if (m_movObject.m_isGround)
			return;

		// Rising or level motion is skipped, so only a downward fall attacks.
		if (rigidbody.velocity.y >= 0)
			return;

		m_battle.AttackSphere(this.transform.TransformPoint(m_offset), m_radius, AttackResult);
	}

	private bool AttackResult(BattleSystem.DamageResult result) {
		// A damage amount of exactly 0 still counts as a hit and bounces.
		if (result.m_defender.m_damageAmount >= 0) {
			m_movObject.Jump();

			if (string.IsNullOrEmpty(m_action) == false)
				m_ani.CrossFade(m_action, 0.1f, 0, 0f);
		}

		return true;
	}
}

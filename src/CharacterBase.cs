/*
 * A simpler character component that sets fixed starting stats (hp 10, attack 1, defense 1). On an
 * OnHit message it runs the shared damage calculation, stores the remaining hp and plays a death
 * or random damage animation. It has the same once-per-frame event-repeat filter as BattleObject,
 * cleared in LateUpdate.
 */
using UnityEngine;
using BattleSystem;
using System;

public class CharacterBase : MonoBehaviour
{
    public Animator m_animator = null;
    public CharacterInfo m_info = new CharacterInfo();
	protected string m_lastEvent = string.Empty;

	// Use this for initialization
	protected void Start () {
      
		m_animator = GetComponentInChildren<Animator>();
		m_info.m_go = gameObject;
        m_info.m_lv = 1;

        m_info.m_hp.value = 10.0f;
        m_info.m_atk.value = 1.0f;
        m_info.m_def.value = 1.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{		
		ApplyAnimationParam();
	}
	void LateUpdate()
	{
		m_lastEvent = string.Empty;
	}
	protected bool IgnoreOverlapEvent( string name)
	{
		if(m_lastEvent == name)
		{
			Debug.Log("IgnoreOverlapEvent : " + name);
			return true;
		}
		
		m_lastEvent = name;
		return false;
	}
	protected virtual void ApplyAnimationParam()
	{}
    void OnHit(AttackInfo attackInfo)
    {
        // A null result drops the hit, with no hp change or animation.
        DamageResult result = BattleSystem.Util.CalcDamage(attackInfo, this.m_info);
        if (null == result) return;

        m_info.m_hp.value = result.m_defender.m_restultHp;
        Debug.Log(m_info.m_hp.value);
        // reaction
        ApplyReaction(result.m_defender);
    }
    void ApplyReaction(DamageResultValue damageResultValue)
    {
        ResultReactAniType reaction = damageResultValue.m_reaction;

        switch (reaction)
        {
            case ResultReactAniType.DieAni:
                m_animator.Play("death");
                break;
            default:
                // Integer Range excludes the upper bound, so this gives 0 or 1 and picks damage01
                // or damage02 with equal odds.
                if (UnityEngine.Random.Range(0, 2) == 0)
                    m_animator.Play("damage01");
                else
                    m_animator.Play("damage02");
                break;
        }
    }
    /// <summary>
    /// Animation event that sets playback back to normal speed.
    /// </summary>
    void Event_ResetSpeed()
    {
        this.m_animator.speed = 1.0f;
    }
}

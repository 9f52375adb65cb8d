/*
 * Turns one attack into a DamageResult. CalcDamage returns null for a defender already at 0 HP or
 * less, and treats a same-team hit as a push with no damage. For other hits it takes damage from
 * the attacker's atk times the attack's power and picks a reaction. It then adds knockback and
 * hands the result to the attack's callback before returning it.
 */
using System;
using UnityEngine;

namespace BattleSystem
{
    public class Util
    {
        public static DamageResult CalcDamage(
            AttackInfo attackInfo,
            CharacterInfo defender)
        {
            CharacterInfo attacker = attackInfo.m_attacker;

	        // 이미 죽어있으면...(DAMAGE TEST)
	        // 사실상 Die()에서 스텟값으로 HP를 갵을 넣는방식에서 DIE상태를 체크하기 때문에 사실상 필요없을때도 있지만
	        // 무기같은 거에서 별도로 체크를 할 수 있기 때문에 필요
	        if (defender.m_hp.value <= 0)
                return null;

            // 결과
            DamageResult result = new DamageResult();

	        // On a same-team hit there is no damage and no reaction, but knockback still applies.
	        // The callback runs before hit sound and fx are set to None, so it sees them before
	        // that change.
	        if (attackInfo.m_attacker.m_teamId == defender.m_teamId)
	        {
                result.m_defender.m_damageAmount = 0;
                result.m_defender.m_restultHp = defender.m_hp.value;
                result.m_defender.m_reaction = ResultReactAniType.None;
                CalcPushPower(ref result, attackInfo, defender);
                if (attackInfo.m_resultCallback != null)
                {
                    attackInfo.m_resultCallback(result);
                }
                result.m_defender.m_hitSound = ResultHitSoundType.None;
                result.m_defender.m_hitFx = ResultHitFxType.None;

                return result;
	        }

            // Defence is not used. For example, atk 20 with power 1.5 gives 30 damage, and a
            // defender at 25 HP gets restultHp −5, which the next branch clamps to 0 and answers
            // with DieAni.
            float damage = attacker.m_atk.value * attackInfo.m_power;

            result.m_defender.m_damageAmount = damage;
            result.m_defender.m_restultHp = defender.m_hp.value - damage;
            result.m_defender.m_hitSound = ResultHitSoundType.Default;
            result.m_defender.m_hitFx = ResultHitFxType.Default;
        
	        // 무기 타입
	        if (damage > 0 && result.m_defender.m_restultHp <= 0)
	        {
		        // 죽음
                result.m_defender.m_restultHp = 0;
                result.m_defender.m_reaction = ResultReactAniType.DieAni;
	        }
	        else
	        {
                // A physical attribute not listed here leaves the reaction at its default.
                switch (attackInfo.m_physicalAttr)
                {
                    case PhysicalAttrType.None: result.m_defender.m_reaction = ResultReactAniType.None; break;
                    case PhysicalAttrType.Normal: result.m_defender.m_reaction = ResultReactAniType.NormalHitAni; break;
                    case PhysicalAttrType.Strong: result.m_defender.m_reaction = ResultReactAniType.StrongHitAni; break;
                    case PhysicalAttrType.Push: result.m_defender.m_reaction = ResultReactAniType.PushHitAni; break;
                    case PhysicalAttrType.Fly: result.m_defender.m_reaction = ResultReactAniType.FlyHitAni; break;
                }
	        }	
	
	        CalcPushPower(ref result, attackInfo, defender);

            // The attacker takes no damage, and its current HP is copied into the result
            // unchanged.
            result.m_attacker.m_damageAmount = 0;
            result.m_attacker.m_restultHp = attacker.m_hp.value;

	        if (attackInfo.m_resultCallback != null)
	        {
		        attackInfo.m_resultCallback(result);
	        }
        	
	        return result;
        }

        /// <summary>
        /// Knockback is set only when m_pushPower is positive. The direction is flattened onto the
        /// ground plane and normalized, so (3,4,0) becomes (1,0,0). Otherwise pushPower stays 0 and
        /// pushDir stays zero.
        /// </summary>
        private static void CalcPushPower(ref DamageResult result, AttackInfo attackInfo, CharacterInfo defender)
        {
            // 넉백 계산(큐브인원을 잘 체크해보면 됨 - 넉백에도 무게 공식을 적용하는 것으로 보인다...)
	        if (attackInfo.m_pushPower > 0)
	        {
                Vector3 dir = attackInfo.m_attackDir;
                dir.y = 0;
                dir.Normalize();

                result.m_defender.m_pushPower = attackInfo.m_pushPower;
                result.m_defender.m_pushDir = dir;
	        }
        }
    }
}

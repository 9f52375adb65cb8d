/*
 * Data used by the damage code. FloatParameter holds a stat's current, base, max and per-second
 * recovery values and can notify listeners on change. CharacterInfo groups one combatant's id,
 * team and stats, and AttackInfo describes a single hit handed to the damage calculation.
 */
using System;
using UnityEngine;

namespace BattleSystem
{
    /// <summary>
    /// Because this is a struct, each copy has its own value and delegate, so setting Value on a
    /// copy notifies neither the field it came from nor that field's listeners.
    /// </summary>
    [Serializable]
    public struct FloatParameter
    {
        private ChangedNotifyDelegate del;	// 변경시에 호출
        public float value;

        public float valueBase;
        public float max;
        public float maxBase;

        // 회복(초당)
        public float recovery;
        public float recoveryBase;

        public int valueInt { get { return (int)Mathf.Floor(value); } }
        public int valueBaseInt { get { return (int)Mathf.Floor(valueBase); } }
        public int maxInt { get { return (int)Mathf.Floor(max); } }
        public int maxBaseInt { get { return (int)Mathf.Floor(maxBase); } }
        public int recoveryInt { get { return (int)Mathf.Floor(recovery); } }
        public int recoveryBaseInt { get { return (int)Mathf.Floor(recoveryBase); } }

        public float Value
        {
            get
            {
                return value;
            }
            set
            {
                // Listeners run only on an actual change, and setting the same value again
                // notifies nobody; writing the public value field directly skips notification
                // altogether.
                if (value != this.value)
                {
                    this.value = value;
                    if (del != null)
                    {
                        del(value);
                    }
                }
            }
        }

        public void AddDelegate(ChangedNotifyDelegate del, bool bCall = false)
        {
            // Both branches register del and, when bCall is true, call it once with the current
            // value so the new listener starts in sync.
            if (this.del == null)
            {
                this.del = del;
                if (bCall)
                {
                    del(value);
                }
            }
            else
            {
                this.del += del;
                if (bCall)
                {
                    del(value);
                }
            }
        }

        public void RemoveDelegate(ChangedNotifyDelegate del)
        {
            this.del -= del;
        }

        public void SetDefaultValue(float _value, float _recovery = 0)
        {
            // Sets current, base, max and max base all to _value; for example SetDefaultValue(100,
            // 2) gives value = max = 100 and recovery = 2. No listener is called.
            valueBase = max = maxBase=value = _value;
            recoveryBase = recovery = _recovery;
        }
    }
    [Serializable]
    public class CharacterInfo
    {
        public int m_id;				// 식별자
        public int m_teamId;			// 팀아이디
        public GameObject m_go;			// GameObject
        public int m_lv;				// 레벨

        public FloatParameter m_hp;         // 체력
        public FloatParameter m_mp;         // 마력
        public FloatParameter m_atk        ;         // 공격력
        public FloatParameter m_def;        // 방어력
    }
    [Serializable]
    public class AttackInfo
    {
	    public float m_power = 1f;		    // 공격력
	    public AttackType m_Type;		    // 공격타입(요동계산에 적용)

        public Vector3 m_attackDir = Vector3.zero;		// [넉백] 공격 방향
		
        public Vector3 m_attackerPosition = Vector3.zero;// 공격자의 현재 위치
        public Vector3 m_hitPosition = Vector3.zero;     // 공격을 당한 위치
	    public CharacterInfo m_attacker;                 // 공격자 정보

	    public PhysicalAttrType m_physicalAttr; // [물리적 공격]
	    public MagicalAttrType m_magicalAttr; // [마법적 공격]

        public float m_pushPower;		// [넉백] 밀리는 수치
        public float m_flyPower;		// [넉백] 날아가는 수치

        public AttackResult m_resultCallback;           // 어떤 종류의 공격결과에 대한 알림 콜백 핸들러
    }
}

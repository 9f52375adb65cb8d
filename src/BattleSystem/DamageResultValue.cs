using UnityEngine;

namespace BattleSystem
{
    /// <summary>
    /// One side's outcome of a hit. CalcDamage fills damage, resulting HP, reaction, sound, effect
    /// and push; other fields keep their defaults.
    /// </summary>
    public class DamageResultValue
    {
        public int m_id;

	    /// <summary> 타격에 따른 결과 사운드 </summary>
	    public ResultHitSoundType m_hitSound;

	    /// <summary> 타격에 따른 결과 파티클 </summary>
	    public ResultHitFxType m_hitFx;

	    /// <summary>
	    /// 타격에 의한 피격자의 최종 리액션
	    /// </summary>
	    public ResultReactAniType m_reaction;

	    // reaction animation set by HitCollider; when empty it is chosen by m_reaction
	    public string m_aniName;

	    /// <summary>
	    /// 타격에 의한 피격자가 그 타격에 대해서 저항한 수치
	    /// </summary>
	    public float m_resistPoint;

	    /// <summary>
	    /// 타격의 저항에 대한 표현 종류 (계산된 client용 - 어디까지나 표현하기 위한 것)
	    /// </summary>
	    public ResultEvadeType m_evadeType;

	    public ResultCriticalType m_criticalType;

	    //타격에 의한 데미지
	    /// <summary>
	    /// 타격에 의한 데미지양
	    /// </summary>
	    public float m_damageAmount;

	    /// <summary>
	    /// 타격에 의한 결과 HP
	    /// </summary>
	    public float m_restultHp;

	    //넉백수치

	    /// <summary>
	    /// 타격에 의한 밀림
	    /// </summary>
	    public float m_pushPower;	

	    /// <summary>
	    /// 타격에 의한 밀림 - 방향
	    /// </summary>
	    public Vector3 m_pushDir = Vector3.zero;              

	    //리액션에 필요한 정보
	    /// <summary>
	    /// 타격에 의한 상태이상
	    /// </summary>
	    public int m_CancelEventID;

	    /// <summary>
	    /// 타격에 의한 상태이상 - 지속시간
	    /// </summary>
	    public int m_timeCancelEvent;

	    //타격에 의한 부가 정보

	    //st - 1,1.2,1.5,1.8
	    //nd - 1,1.2,1.5
	    //rd - 1,1.2,1.3
	    /// <summary>
	    /// (요동) 1타,2타,3타 공격 배수
	    /// </summary>
	    public float m_oscillateMultiple;
    }
}

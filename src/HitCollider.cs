/*
 * Describes per-bone hit spheres and the component that turns one into a sphere collider on the
 * HitCollider layer. Setup copies radius and offset into the collider. SetCharacter must also have
 * run, because damage and most properties go through the owner's BattleObject. SendDamage moves
 * the hit point toward the attack origin and scales power before ReceiveHit. OverlapSphere returns
 * the nearest enabled, living collider of another character.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// ヒットコライダー情報
/// </summary>
public class HitColliderInfo
{
	public string m_name;
	public Transform m_transform = null;
    public HitCollider m_hitCollider = null;
	public float m_radius = 0.3f;
	public Vector3 m_offset = Vector3.zero;
	public string m_hitSound;
	public GameObject m_hitFx = null;
	public bool m_attachFX = false;
	public string m_hitReaction;
    public float m_damageScale = 1;
}



[RequireComponent(typeof(SphereCollider))]
/// <summary>
/// ヒットコリジョン
/// </summary>
public class HitCollider : MonoBehaviour 
{
    /// <summary>
    /// Shared by all instances and used only by OverlapSphere.
    /// </summary>
    static int mask  = LayerMask.GetMask(new string[] { "HitCollider" });

	public GameObject m_character = null;

	public HitColliderInfo m_info = null;
    public BattleObject m_battalObject = null;
    public SphereCollider m_sphereCollier = null;

    public bool HasHitSound
    {
        get
        {
            return !string.IsNullOrEmpty(m_info.m_hitSound);
        }
    }

    public bool HasHitFX
    {
        get
        {

            return m_info.m_hitFx != null;
        }
    }

    public string HitSound { get { return m_info.m_hitSound; } }
    public GameObject HitFX { get { return m_info.m_hitFx; } }
    /// <summary>
    /// These two read the owner's BattleObject, so SetCharacter must have supplied one.
    /// </summary>
    public int BattleObjectID {  get { return m_battalObject.m_id; } }
    public bool IsDied { get { return m_battalObject.IsDie; } }

	// Use this for initialization
	void Start () 
	{
		m_sphereCollier = GetComponent<SphereCollider>();
		
	}	
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
    /// <summary>
    /// ゲームオブジェクトのセット
    /// </summary>
    /// <param name="go"></param>
	public void SetCharacter(GameObject go)
	{
		m_character = go;
        m_battalObject = go.GetComponent<BattleObject>();

	}
    
    /// <summary>
    /// ヒットコライダーの設定
    /// </summary>
    /// <param name="info">コライダ情報</param>
	public void Setup(HitColliderInfo info )
	{
		m_info =info;
        m_sphereCollier = Util.Node.GetComponentTry<SphereCollider>(gameObject);
		m_sphereCollier.center = info.m_offset;
		m_sphereCollier.radius = info.m_radius;
        gameObject.layer = LayerMask.NameToLayer("HitCollider");
	}

    public Vector3 GetHitPoint(Vector3 castOrigin ,float scale = 0.45f )
    {
        Vector3 worldCente = transform.TransformPoint(m_sphereCollier.center);
        // The offset is a fraction of the world radius: with the default 0.45, radius 0.3 and
        // lossyScale.x 2, the point sits 0.27 units from the center toward castOrigin.
        scale *= m_info.m_radius * transform.lossyScale.x;
        // If castOrigin equals the center, normalized yields zero and the center itself is
        // returned.
        worldCente += (castOrigin - worldCente).normalized * scale;
        return worldCente;
    }

    public void SendDamage(ref BattleSystem.AttackInfo attackInfo , Vector3 hitCastOrigin)
    {
        attackInfo.m_hitPosition = GetHitPoint(hitCastOrigin);
        // Both changes reach the caller's attackInfo through ref; for example, power 10 with
        // m_damageScale 1.5 becomes 15.
        attackInfo.m_power *= m_info.m_damageScale;
        Hit(attackInfo);
    }
    
    /// <summary>
    /// ヒット
    /// </summary>
	public void Hit(BattleSystem.AttackInfo attackInfo)
	{

        m_battalObject.ReceiveHit(attackInfo, this);

    }

    /// <summary>
    /// ヒットアニメーションを再生する
    /// </summary>
    public void PlayHitAnimation()
    {
    }
	/// <summary>
	/// 被弾効果を与える
	/// </summary>
	/// <param name="res">Res.</param>
	public void ApplyResult(BattleSystem.DamageResult res)
	{
		if(res.m_defender.m_reaction == BattleSystem.ResultReactAniType.NormalHitAni)
		{
			// Only normal hit reactions take this collider's animation name; other reaction types
			// keep theirs.
			res.m_defender.m_aniName = m_info.m_hitReaction;			
		}
	}
    

    public static HitCollider OverlapSphere(GameObject ownerGameObject , Vector3 center, float radius , int ignoreId)
    {
        Collider[] colliders = Physics.OverlapSphere(center, radius, mask);
        Collider closeObject = null;
        float minDistance = float.MaxValue;
        float d = 0;

        foreach (Collider c in colliders)
        {
            HitCollider hitCollider = c.GetComponent<HitCollider>();
            if (hitCollider == null)
                continue;

            if(!hitCollider.enabled)
            {
                continue;
            }

            if (hitCollider.m_character == ownerGameObject || hitCollider.BattleObjectID == ignoreId)
            {
                continue;
            }

            if(hitCollider.IsDied)
            {
                continue;
            }

            // Measured from the owner's position to the collider bounds and kept squared, since
            // only the order matters; on a tie the first one found stays.
            d = c.bounds.SqrDistance(ownerGameObject.transform.position);
            if(d < minDistance )
            {
                minDistance = d;
                closeObject = c;
            }
        }

        if(closeObject == null )
        {
            return null;
        }

        return closeObject.GetComponent<HitCollider>();
    }

}

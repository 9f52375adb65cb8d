/*
 * Gives a scene object its combat identity (a unique id, a team number and a stats record) and
 * handles both sides of a melee hit. Start finds the Animator and EventSounds. When a HUD prefab
 * and HUD root exist, it also spawns a floating damage-text widget that follows this object. To
 * attack, the Event_Attack animation event fills the shared AttackInfo through MakeAttackInfo and
 * sends it to a HitCollider found by an overlap sphere. ReceiveHit runs the damage calculation,
 * then applies hp, the death message, the reaction animation, push, sound, effect and damage text
 * in that order. m_lastEvent is cleared every LateUpdate, so IgnoreOverlapEvent only suppresses
 * repeats within one frame.
 */
using UnityEngine;
using System;
using BattleSystem;


public class BattleObject : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance: Awake takes the current value and then increments it, so ids run
    /// 0, 1, 2 in the order objects awake and are not reused during a run.
    /// </summary>
    static int g_idCount = 0;
    public bool m_debug = false;
    public int m_id;
    public int m_team;
    /// <summary>
    /// Links one reaction type from the damage result to a set of candidate animation names;
    /// GetReactionName picks one of them at random.
    /// </summary>
    [Serializable]
    public class Reaction
    {
        public ResultReactAniType type;
        /// <summary>
        /// Each entry is an animator state name, optionally followed by ':' and a layer index, as
        /// parsed in ReceiveHit.
        /// </summary>
        public string[] m_aniName;
    }
    /// <summary>
    /// Hp of exactly 0 already counts as dead.
    /// </summary>
    public bool IsDie { get { return m_info.m_hp.value <= 0; } }
	protected Animator m_animator = null;
    private EventSounds m_eventSound = null;
    public GameObject m_defaultHitFX = null;
    public string m_defaultHitSound = "HitDamage";
    public CharacterInfo m_info = new CharacterInfo();
    /// <summary>
    /// Reused for every attack this object makes; MakeAttackInfo resets the callback to null before
    /// the optional callback is added, so callbacks do not pile up across attacks.
    /// </summary>
    private AttackInfo m_attackInfo = new AttackInfo();
    public Reaction[] m_reactionList;
	protected string m_lastEvent = string.Empty;
    [Serializable]
    public class HUD
    {
        public GameObject m_hudTextPrefab;
        public GameObject m_target;
        public bool m_useHUD = true;
    }
    public HUD m_hud;
    private HUDText m_hudText = null;
    /// <summary>
    /// Computed once for all instances, limiting overlap queries to the HitCollider layer.
    /// </summary>
    private static int mask = LayerMask.GetMask("HitCollider");
    public bool CheckEnemy(BattleObject target)
    {
        // Different team numbers mean enemies; equal numbers mean allies, which includes an object
        // compared with itself.
        return m_team != target.m_team;
    }
    void Awake()
    {
        m_id = g_idCount++;
    }
	protected void Start () 
	{
		m_animator = GetComponentInChildren<Animator>();
        m_eventSound = GetComponent<EventSounds>();
        m_info.m_go = gameObject;
        m_info.m_lv = 1;

        // The widget is only created when the HUD is enabled, a HUD root exists and a prefab is
        // set; otherwise m_hudText stays null and DamageValueText does nothing.
        if (m_hud.m_useHUD)
        {
            if (HUDRoot.go != null && m_hud.m_hudTextPrefab != null)
            {
                GameObject go = NGUITools.AddChild(HUDRoot.go, m_hud.m_hudTextPrefab);
                m_hudText = go.GetComponent<HUDText>();

                UIFollowTarget followTarget = go.AddComponent<UIFollowTarget>();
                followTarget.disableIfInvisible = false;
                if (m_hud.m_target != null)
                {
                    followTarget.target = m_hud.m_target.transform;
                }
                else
                {
                    // With no explicit target, the widget follows a child named [HUDPos]; if there
                    // is none, an error is logged and the widget gets no follow target.
                    GameObject hudPos = Util.Node.FindChild(gameObject, "[HUDPos]");
                    if (hudPos == null) Debug.LogError("Error [HUDPos]");
                    else followTarget.target = hudPos.transform;
                }
            }
        }
    }
    void Update()
    {
        ApplyAnimationParam();
    }
    void LateUpdate()
    {
        // Clearing here, after all Update work, limits IgnoreOverlapEvent to duplicates raised in
        // the same frame.
        m_lastEvent = string.Empty;
    }
    /// <summary>
    /// The first call in a frame records the name and returns false; a second call with the same
    /// name in that frame returns true, so the event is handled only once.
    /// </summary>
    protected bool IgnoreOverlapEvent(string name)
    {
        if (m_lastEvent == name)
        {
            Debug.Log("IgnoreOverlapEvent : " + name);
            return true;
        }

        m_lastEvent = name;
        return false;
    }
    /// <summary>
    /// Per-frame hook for subclasses, called from Update; it is empty here.
    /// </summary>
    protected virtual void ApplyAnimationParam()
    {
    }
    /// <summary>
    /// Overwrites every listed field with defaults for a basic physical hit from this object's
    /// position and facing: power 1, push 10, no lift, normal physical attribute, no magic and no
    /// callback.
    /// </summary>
    public void MakeAttackInfo(ref AttackInfo attackInfo)
    {
        attackInfo.m_attacker = m_info;
        attackInfo.m_attackerPosition = transform.position;
        attackInfo.m_attackDir = transform.forward;
        attackInfo.m_flyPower = 0.0f;
        attackInfo.m_power = 1.0f;
        attackInfo.m_pushPower = 10.0f;
        attackInfo.m_Type = AttackType.Physical;
        attackInfo.m_magicalAttr = MagicalAttrType.None;
        attackInfo.m_physicalAttr = PhysicalAttrType.Normal;
        attackInfo.m_resultCallback = null;
    }
	void Event_Attack()
	{
        // Puts the centre 1 unit ahead of the object and 0.3 up; for an object at the origin
        // facing +z that is (0, 0.3, 1). The sphere uses the default radius of 1.
        Vector3 center = transform.position + transform.forward * 1.0f + Vector3.up * 0.3f;
		AttackSphere(center);
	}
    private Collider CastHitCollider(Vector3 center, float radius)
    {
        Collider[] colArray = Physics.OverlapSphere(center, radius, mask);

        if (m_debug)
            Util.DebugDraw.DrawSphere(center, radius, Color.red);

        Collider ret = null;
        float minSqrLen = float.MaxValue;
        float sqrLen = 0.0f;

        foreach(Collider col in colArray)
        {
            HitCollider hitCol = col.GetComponent<HitCollider>();
            if (hitCol == null)
                continue;
            if (hitCol.m_character == gameObject)
                continue;
            sqrLen = col.bounds.SqrDistance(transform.position);
            if (sqrLen < minSqrLen)
            {
                minSqrLen = sqrLen;
                ret = col;
            }
        }
        return ret;
    }
    public void AttackSphere(Vector3 center, float radius = 1.0f, AttackResult resultCallback = null)
    {
        // The query receives this object and its id along with the sphere; if it returns nothing,
        // the attack does nothing at all.
        HitCollider hitCollider = HitCollider.OverlapSphere(gameObject, center, radius, m_id);        
        if (hitCollider != null)
        {
            MakeAttackInfo(ref m_attackInfo);
            if (resultCallback != null)
                m_attackInfo.m_resultCallback += resultCallback;
            // The hit point passed on is the midpoint between the sphere centre and the attacker;
            // with the centre above, that is (0, 0.15, 0.5).
            hitCollider.SendDamage(ref m_attackInfo, (center * 0.5f + transform.position * 0.5f));
            if (m_debug)
            {
                Util.DebugDraw.DrawCross(m_attackInfo.m_hitPosition, 1.0f, Color.cyan, 0.5f);
            }
        }
    }
    public bool PlaySound( string name,Vector3 position)
    {
        if (string.IsNullOrEmpty(name)) return false;
        m_eventSound.ReceiveEvent(name,position);
        return true;
    }

    public bool PlayFX( GameObject prefab, Vector3 position)
    {
        if (null == prefab) return false;
        Instantiate(prefab, position, Quaternion.identity);
        return true;
    }
    public void ReceiveHit(AttackInfo attackInfo, HitCollider hitCollider)
    {
        // A null result drops the hit entirely: there is no hp change, animation, sound or effect.
        DamageResult result = BattleSystem.Util.CalcDamage(attackInfo, this.m_info);
        if (null == result) return;
    
        hitCollider.ApplyResult(result);

        // Hp is replaced by the remaining hp from the result rather than reduced here.
        m_info.m_hp.Value = result.m_defender.m_restultHp;

        if (result.m_defender.m_reaction == ResultReactAniType.DieAni)
        {
            // Components on this object such as CharacterAiBase.OnCharDied get the death notice;
            // no receiver is required.
            SendMessage("OnCharDied", SendMessageOptions.DontRequireReceiver); 
            attackInfo.m_Type = AttackType.None;      
        }

        // play reaction ani
        string reactionAniName = GetReactionName(result.m_defender);
        if (reactionAniName != string.Empty)
        {
            string[] linkAniName = reactionAniName.Split(':');
            // "hit01:1" splits into state "hit01" and layer 1, while a name without ':' plays on
            // layer 0. A non-numeric layer part makes Convert.ToInt32 throw. Layers above 0
            // cross-fade over 0.05, and layer 0 switches at once.
            int layerIndex = (linkAniName.Length < 2) ? 0 : Convert.ToInt32(linkAniName[1]);
            if (layerIndex > 0)
            {
                m_animator.CrossFade(linkAniName[0], 0.05f, layerIndex);
            }
            else
            {
                m_animator.Play(linkAniName[0], layerIndex);
            }
        }

        // reaction
        ApplyReaction(result.m_defender);
        // sound 
        if (result.m_defender.m_hitSound != ResultHitSoundType.None )
        if ( !PlaySound(hitCollider.HitSound, attackInfo.m_hitPosition) )
        {
            // Only runs when the result asks for a hit sound; the collider's own sound is tried
            // first, and the default plays if that name is null or empty.
            PlaySound(m_defaultHitSound, attackInfo.m_hitPosition);
        }
        // fx        
        if (result.m_defender.m_hitFx != ResultHitFxType.None)
        {
            // The collider's effect is tried first and the default second; the damage number is
            // shown only when the result asks for an effect.
            if(!PlayFX(hitCollider.HitFX,attackInfo.m_hitPosition))
                PlayFX(m_defaultHitFX, attackInfo.m_hitPosition);
            DamageValueText(result.m_defender.m_damageAmount);
        }
    }
    string GetReactionName(DamageResultValue damageResultValue)
    {
        // An animation name set by the damage result takes precedence over the reaction list.
        if (!string.IsNullOrEmpty(damageResultValue.m_aniName))
        {
            return damageResultValue.m_aniName;
        }

        foreach (Reaction reaction in m_reactionList)
        {
            if (reaction.type == damageResultValue.m_reaction)
            {
                // A matching entry with no names is skipped, and the search continues to later
                // entries; no match returns an empty string, which ReceiveHit treats as no
                // animation.
                if (0 == reaction.m_aniName.Length) continue;
                return reaction.m_aniName[UnityEngine.Random.Range(0, reaction.m_aniName.Length)];
            }
        }
        return string.Empty;
    }
    void ApplyReaction(DamageResultValue damageResultValue)
    {
        // The push is an instant velocity change along the result's direction that ignores mass;
        // zero or negative power does nothing.
        if (damageResultValue.m_pushPower > 0.0f)
            rigidbody.AddForce(damageResultValue.m_pushDir * damageResultValue.m_pushPower, ForceMode.VelocityChange);
    }
    void DamageValueText(float damage)
    {
        if (m_hudText == null)
            return;
        // The value is shown negated in red, so damage 5 appears as -5.
        m_hudText.Add(-damage, Color.red, 0.5f);
    }
    void OnDestroy()
    {
        if (m_hudText != null)
        {
            // The widget was created under the HUD root rather than under this object, so it has
            // to be destroyed along with its owner.
            DestroyImmediate(m_hudText.gameObject);
            m_hudText = null;
        }
    }
}

/*
 * Drives the inputs of an AI character. Each frame it optionally scans for an enemy, measures flat
 * distance and angle to its target, steers a NavMeshAgent toward it, and copies these values into
 * a state machine as named parameters. The NavMeshAgent only plans paths: its position and
 * rotation updates are off, and the direction of its velocity is handed to MovingObject as the
 * desired move direction. Searching, path requests and parameter syncs each run on their own
 * countdown timer. Init must run before Update uses the agent, the state machine and the sibling
 * components, and once BattleObject reports death, Update does nothing.
 */
using UnityEngine;
using System;
using BattleSystem;
using StateMachine;


public class CharacterAiBase : MonoBehaviour {

    /// <summary>
    /// Read from the sibling BattleObject, so it is only valid after Init has found it.
    /// </summary>
    public bool IsDied { get { return  m_battleObject.IsDie; } }

    public enum CharStatus
    {
        Normal,
        Die,
        Ice,
    }

    private StateMachineBehaviour m_stateMachine;
    private StateMachine.StateMachine m_curStateMachine;


    private MovingObject m_movingObject;
    private BattleObject m_battleObject;
    
    // nav mesh agent
    NavMeshAgent m_navMeshAgent;

    public int m_myTeam = 0;
    public bool m_searchEnemy = false;
    public float m_searchEnemyFreq = 0.3f;
    private float m_searchEnemyTime = 0.0f;
    
    /// <summary>
    /// Recorded once in Init and sent to the state machine only at start.
    /// </summary>
    public Vector3 m_spawnPosition = Vector3.zero;    
    /// <summary>
    /// m_enemyTarget holds the last search result; m_target is what gets tracked, and a search that
    /// finds nothing leaves the previous m_target in place.
    /// </summary>
    public GameObject m_enemyTarget = null;
    public GameObject m_target = null;

    public Vector3 m_targetPosition = Vector3.zero;
    public Vector3 m_targetDirection = Vector3.zero;
    public Vector3 m_targetPathDirection = Vector3.zero;

    /// <summary>
    /// True while m_target is set and not dead. When false, m_targetPosition keeps its last value,
    /// so a position given to MoveTo is still followed.
    /// </summary>
    public bool m_hasTarget = false;

    public float m_targetDistance = 0.0f;
    public float m_targetAngle = 0.0f;
    public float m_stopDistance = 1.5f;

    public bool m_die = false;

    /// <summary>
    /// Offset in local axes (x right, y up, z forward) from the object; zero means the object's own
    /// position.
    /// </summary>
    public Vector3 m_sightCenter = Vector3.zero;
    public float m_sightRange = 3.0f;

    public int m_countEnemy = 0;
    public int m_countAlly = 0;
    public float m_hpPercent = 100.0f;
    // pathfinding 
    public float m_pathFindFreq = 0.2f;
    private float m_pathFindFreqTime = 0.0f;
    public float m_syncParameterFreq = 0.2f;
    public float m_syncParameterTime = 0.0f;
    public CharStatus m_enemyStatus = CharStatus.Normal;    

    public bool isPathStale;
    public bool pathPending;
    public bool isOnOffMeshLink;
    public bool hasPath;
    public bool updatePosition;
    public bool updateRotation;
    public NavMeshPathStatus pathStatus;

    /// <summary>
    /// Mask of the Char layer used by FindEnemy, set in Start after Init.
    /// </summary>
    private int m_layer = 0;
      
    void Start () {
        Init();
        
        m_layer = LayerMask.GetMask("Char");
	}
    void Init()
    {
        m_stateMachine = GetComponent<StateMachineBehaviour>();
        m_curStateMachine = m_stateMachine.executingStateMachine;

        m_movingObject = GetComponent<MovingObject>();
        m_battleObject = GetComponent<BattleObject>();

        // Starting the countdown at a random point between 0 and the period spreads the syncs of
        // many characters over different frames.
        m_syncParameterTime = UnityEngine.Random.Range(0.0f, m_syncParameterFreq);
        m_hasTarget = false;
        m_spawnPosition = transform.position;

        m_targetPosition = transform.position;
        UpdateTargetInfo();
        SetupNavMeshAgent();
        InitStateMachineParameter();
        // This sync only sends values if the random countdown has already run out after
        // subtracting this frame's time; otherwise the first send happens in Update.
        SyncStateMachineParameter();
    }
    void SetupNavMeshAgent()
    {
        m_navMeshAgent = GetComponent<NavMeshAgent>();
        if (m_navMeshAgent)
        {
            // The agent only computes paths; UpdateMoveControl passes the direction of its
            // velocity to MovingObject, which does the moving.
            m_navMeshAgent.updatePosition = false;
            m_navMeshAgent.updateRotation = false;
            m_navMeshAgent.speed = 1.0f;
            m_navMeshAgent.acceleration = 1.5f;
            m_navMeshAgent.angularSpeed = 180.0f;
            m_navMeshAgent.stoppingDistance = 1.5f;
            // The agent radius is a quarter of the collider's width, so a collider 2 units wide
            // gives 0.5.
            m_navMeshAgent.radius = collider.bounds.size.x * 0.25f;
        }
    }
    void InitStateMachineParameter()
    {
        m_curStateMachine.SetParameter("m_spawnPosition", m_spawnPosition);
        m_curStateMachine.SetParameter("m_sightRange", m_sightRange);
        m_curStateMachine.SetParameter("m_sightCenter", m_sightCenter);
    }
    void SyncStateMachineParameter()
    {        
        // Adding one period instead of resetting carries over any overshoot. With a 0.2 period and
        // a frame that lands at -0.05, the next sync comes 0.15 later.
        m_syncParameterTime -= Time.deltaTime;
        if (m_syncParameterTime > 0.0f) return;        
        m_syncParameterTime += m_syncParameterFreq;

        m_curStateMachine.SetParameter("m_target", m_target);
        m_curStateMachine.SetParameter("m_hasTarget", m_hasTarget);
        m_curStateMachine.SetParameter("m_targetPosition", m_targetPosition);
        m_curStateMachine.SetParameter("m_targetDirection", m_targetDirection);
        m_curStateMachine.SetParameter("m_targetDistance", m_targetDistance);
        m_curStateMachine.SetParameter("m_targetAngle", m_targetAngle);
        m_curStateMachine.SetParameter("m_stopDistance", m_stopDistance);
        m_curStateMachine.SetParameter("m_countAlly", m_countAlly);
        m_curStateMachine.SetParameter("m_countEnemy", m_countEnemy);
        m_curStateMachine.SetParameter("m_hpPercent", m_hpPercent);
        // The death flag is read live from BattleObject.
        m_curStateMachine.SetParameter("m_die", m_battleObject.IsDie);
    }
    void OnCharDied()
    {
        if (m_stateMachine != null)
        {
            // Puts the state machine into Die directly, without waiting for the next parameter
            // sync.
            m_stateMachine.SetState("Die");
        }
        this.m_target = null;
        this.m_hasTarget = false;
    }
	// Update is called once per frame
	void Update () {
        // Once dead, there is no search, tracking, path or parameter update; OnCharDied has
        // already set the Die state.
        if (IsDied) return;

        SearchEnemy();
        UpdateTargetInfo();
        UpdateNavMeshAgent();
        SyncStateMachineParameter();
        UpdateMoveControl();
    }    
    void SearchEnemy()
    {
        if (!m_searchEnemy) return;
                
        m_searchEnemyTime -= Time.deltaTime;
        if (m_searchEnemyTime > 0.0f) return;
        // Reset to the full period, unlike the sync timer, which carries over the remainder.
        m_searchEnemyTime = m_searchEnemyFreq;

        m_enemyTarget = FindEnemy();

        if (m_enemyTarget != null)
        {
            m_target = m_enemyTarget;
        }
    }
    bool IsTargetDied()
    {
        if (m_target != null)
        {
            BattleObject battleObject = m_target.GetComponent<BattleObject>();
            // A target without a BattleObject counts as alive; a null target counts as dead, so
            // there is nothing to chase.
            return battleObject != null && battleObject.IsDie == true;
        }

        return true;
    }
    void UpdateTargetInfo()
    {
        if (IsTargetDied())
        {
            m_hasTarget = false;
        }
        else
        {
            m_hasTarget = true;
            m_targetPosition = m_target.transform.position;
        }

        // Height is dropped before measuring. Under 0.01 counts as arrived, with zero direction
        // and angle. A target 3 units straight ahead gives distance 3 and angle 0; one directly to
        // the side gives 90. The angle is unsigned, from 0 to 180.
        Vector3 vTemp = (m_targetPosition - transform.position);
        vTemp.y = 0.0f;
        m_targetDistance = vTemp.magnitude;
        if (m_targetDistance <= 0.01f)
        {
            m_targetDistance = 0.0f;
            m_targetDirection = Vector3.zero;
            m_targetAngle = 0.0f;
        }
        else
        {
            m_targetDirection = vTemp.normalized;
            Vector3 vTemp2 = transform.forward;
            vTemp2.y = 0.0f;
            m_targetAngle = Vector3.Angle(m_targetDirection, vTemp2.normalized);            
        }
    }
    void UpdateNavMeshAgent()
    {
        m_pathFindFreqTime -= Time.deltaTime;
        if (m_pathFindFreqTime <= 0.0f)
        {
            m_pathFindFreqTime = m_pathFindFreq;

            // New destinations are only sent while at least the stop distance away; inside it, the
            // agent keeps its last destination.
            if (m_targetDistance >= m_stopDistance)
            {
                m_navMeshAgent.destination = m_targetPosition;
                m_navMeshAgent.stoppingDistance = m_stopDistance;
            }
        }
    }
    void UpdateMoveControl()
    {
        // The move direction is only updated when far enough away and the agent has a complete
        // path; otherwise ControlMoveDir is left as it was.
        if ( m_targetDistance >= m_stopDistance &&  m_navMeshAgent.hasPath && m_navMeshAgent.enabled && m_navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete)        
        {            
            m_movingObject.ControlMoveDir = m_navMeshAgent.velocity.normalized;
        }
    }
    void UpdateTurnControl()
    {
        m_movingObject.ControlTurnDir = m_targetDirection;
    }
    GameObject FindEnemy(Vector3 localCenter, float sight)
    {
        Vector3 center = transform.position;
        if (localCenter != Vector3.zero)
        {
            // A local offset of (1, 0, 2) puts the centre 1 to the right and 2 ahead, following
            // the object's rotation.
            center = center + transform.right * localCenter.x + transform.up * localCenter.y + transform.forward * localCenter.z;
        }
        Collider[] colArray = Physics.OverlapSphere(center, sight, m_layer);

        foreach (Collider col in colArray)
        {
            // Colliders are matched through their attached rigidbody, so the BattleObject must sit
            // on the rigidbody's object.
            if (col.rigidbody == null) continue;
            
            BattleObject battleObject = col.rigidbody.GetComponent<BattleObject>();
            if (battleObject != null)
            {
                if (col.rigidbody == this.rigidbody) continue;                
                if (m_battleObject.IsDie) continue;
                // Returns the first live enemy in the overlap result, not the nearest one.
                if ( m_battleObject.CheckEnemy(battleObject) && !battleObject.IsDie) return battleObject.gameObject;
            }
        }
        return null;
    }    
    GameObject FindEnemy()
    {
        return FindEnemy(m_sightCenter, m_sightRange);
    }
    public void StartSearchEnemy(float freq)
    {
        m_searchEnemy = true;
        m_searchEnemyFreq = freq;
        // The first search after starting waits one full period.
        m_searchEnemyTime = m_searchEnemyFreq;
    }
    public void StopSearchEnemy()
    {        
        m_searchEnemy = false;
        // With the timer at zero, setting m_searchEnemy again searches on the next frame.
        m_searchEnemyTime = 0.0f;        
    }
    public bool HasEnemyTarget()
    {
        return (m_enemyTarget != null);
    }
    public void MoveToTarget()
    {
        UpdateMoveControl();
    }
    public void MoveTo(Vector3 position)
    {
        // Clearing the target makes UpdateTargetInfo keep this position instead of overwriting it.
        m_target = null;
        m_targetPosition = position;
    }
    public void TurnDirection(Vector3 dir)
    {
        // A zero direction is ignored because it cannot be normalized.
        if (dir == Vector3.zero) return;
        m_movingObject.ControlTurnDir = dir.normalized;

    }
    public void TurnToTarget()
    {
        UpdateTurnControl();
    }

}

using UnityEngine;
using System;


// AI 판단에 필요한 정보 
public class AiInformation
{
    public int  m_enemyCount = 0;
    public float m_enemyDistance = 0;
    public Vector3 m_enemyPosition = Vector3.zero;

    public float m_myChaseDistance = 10.0f;
    public float m_myAttackDistance = 2.0f;
}

// AI 상태 정보
public class AiState
{
    // AI판단 정보
    public AiInformation m_info;

    public string m_name;                           // 상태의 이름
    public int m_score;                             // 갱신된 상태의 스코어
    public float m_scoreFreq = 0.3f;                // 스코어 갱신 주기(초)
    public float m_scoreFreqTime;                   // 스코어 갱신을 위한 현재 타이머

    //
    // 파생 상태명을 기준으로 상태값을 찾다. GKFsm.GetState(string[] path)
    //
    public string[] m_childState;                    // 해당 상황의 하위 FSM이 되는 하위 State 

    public BetterList<AiState> m_transitionState = new BetterList<AiState>();
    public AiEvent m_event;                         // 해당 상태로 ChangeState 

    public AiState(AiInformation info)
    {
        m_info = info;
        // Each state's timer starts somewhere between 0 and m_scoreFreq.
        m_scoreFreqTime = UnityEngine.Random.Range(0, m_scoreFreq);
    }

    //
    // 다른 상태 추가
    //    (원래는 StateName의 Hashset을 이용했지만, UnityEngine.dll에 Hashset을 지원하지 않아서, 
    public void AddTransitionState(AiState state)
    {
        // Matches by reference, so adding the same state twice only logs a warning.
        if (m_transitionState.Contains(state))
        {
            // 이미 추가해둔 상태임
            Debug.LogWarning("이미 있는 state 입니다.");
            return;
        }

        m_transitionState.Add(state);
    }
    /// <summary>
    /// dt is not used. The score is recomputed in full on each call.
    /// </summary>
    public void UpdateScore(float dt)
    {
        // exe를 사용할수도 있다. 
        m_score = GetScore();
    }
    public virtual int GetScore()
    {
        return 0;
    }
}


// AI Idle상태
public class AiState_Idle : AiState
{
    public AiState_Idle(AiInformation info)
        : base(info)
    {
        // Event name은 하위 상태에 대한 이벤트가 된다.
        m_name = "Idle";
        m_event = AiEvent.OnAiIdle;
    }
    public override int GetScore()
    {
        // With an enemy in sight, Idle scores 0 to 49. Without one, it scores 100, so Idle wins
        // when nothing is seen.
        if (m_info.m_enemyCount > 0)
        {
            // 적이 있을 경우, 추격이나 공격으로 나갈 여지가 있으므로 스코어가 낮다.
            return UnityEngine.Random.Range(0, 50);
        }

        return 100;
    }
    
}



// AI 추적상태
public class AiState_Chase : AiState
{
    public AiState_Chase(AiInformation info)
        : base(info)
    {
        m_name = "Chase";
        m_event = AiEvent.OnAiChase;
    }
    public override int GetScore()
    {
        if(m_info.m_enemyCount > 0)
        {
            // With an enemy, Chase scores 50 to 99. Integer Random.Range excludes the upper bound.
            return UnityEngine.Random.Range(50, 100);
        }
        return 0;
    }
}

public class AiState_Attack : AiState
{
    public AiState_Attack(AiInformation info)
        : base(info)
    {
        m_name = "Attack";
        m_event = AiEvent.OnAiAttack;
    }
    public override int GetScore()
    {
        if (m_info.m_enemyCount > 0)
        {
            // Attack scores 80 to 99 only inside m_myAttackDistance. Chase can still win there,
            // for example Chase 95 against Attack 85.
            if (m_info.m_enemyDistance < m_info.m_myAttackDistance)
            {
                return UnityEngine.Random.Range(80, 100);
            }
        }
        return 0;
    }
}



public class AITest : MonoBehaviour
{
    public float m_sight;           // 적 감지 거리
    public string m_targetTag;      // 적으로 판단하는 액터의 태그 명 

    public float m_aiFreqTime;

    AiState m_currentAiState;           // 현재상태     
    AiInformation m_info = new AiInformation();
    BetterList<AiState> m_aiStateList = new BetterList<AiState>();

    Vector3 m_targetPosition;
    GameObject m_curTarget;




    public float m_aiFreq = 0.3f;       // AI 판단 시간

    // Use this for initialization
    void Start()
    {
        // A random first delay spreads the AI ticks of many agents over different frames.
        m_aiFreqTime = UnityEngine.Random.Range(0, m_aiFreq);

        //
        // 모든 State를 만든다.
        //
        AiState stateIdle = new AiState_Idle(m_info);
        AiState stateChase = new AiState_Chase(m_info);
        AiState stateAttack = new AiState_Attack(m_info);

        //
        // 각 전이상황을 추가한다.
        //
        stateIdle.AddTransitionState(stateChase);
        stateIdle.AddTransitionState(stateAttack);
        stateChase.AddTransitionState(stateIdle);
        stateChase.AddTransitionState(stateAttack);
        stateAttack.AddTransitionState(stateIdle);
        stateAttack.AddTransitionState(stateChase);

        //
        // State 을 등록한다.
        m_aiStateList.Add(stateIdle);
        m_aiStateList.Add(stateChase);
        m_aiStateList.Add(stateAttack);

        // 현재 AI의 상태를 처음상태로 지정(여기서는 IDle)
        // 외부 파라메터에 의해서 정의 될 수도 있다.)
        m_currentAiState = stateIdle;
    }

    // Update is called once per frame
    void Update()
    {
        m_aiFreqTime -= Time.deltaTime;

        // Order matters: information first, then scores from it, then the choice from those
        // scores.
        if (m_aiFreqTime <= 0)
        {
            m_aiFreqTime = m_aiFreq;

            UpdateAiInformation();
            UpdateAiScore();
            SelectAiState();
        }
    }

    void SelectAiState()
    {
        AiState maxAi = null;
        // Starting at 0 means a state scoring 0 is never picked. On a tie, the earlier state in
        // the list wins.
        int maxScore = 0;

        foreach (AiState ai in m_currentAiState.m_transitionState)
        {
            // NOTE - 지금의 전이 상태만을 대상으로 삼고 있다.

            int iCurScore = ai.m_score;
            if (iCurScore > maxScore)
            {
                maxAi = ai;
                maxScore = iCurScore;
            }
        }
        if (maxAi != null)
        {
            m_currentAiState = maxAi;
            // The message name is the enum name, such as OnAiChase. It goes to this object and its
            // children, and nothing happens if no one receives it.
            gameObject.BroadcastMessage(
                maxAi.m_event.ToString(),
                maxAi,
                SendMessageOptions.DontRequireReceiver);
        }
    }

    void UpdateAiScore()
    {

        // Only the states reachable from the current one are rescored.
        foreach (AiState ai in m_currentAiState.m_transitionState)
        {
            ai.UpdateScore(Time.deltaTime);
        }
    }

    void UpdateAiInformation()
    {
        GameObject enemy = null;
        // The count is rebuilt every tick. An object with several colliders in range counts once
        // per collider.
        m_info.m_enemyCount = 0;

        // 시야 안에 들어온 모든 액터(EnemyObject 제외)
        Collider[] fovObjects = SearchSight();

        foreach (Collider ovObject in fovObjects)
        {
            if (ovObject.gameObject == gameObject)
                continue;

            if (CheckEnemy(ovObject.gameObject))
            {
                m_info.m_enemyCount++;
                // The last matching collider wins, and its position and distance are the ones
                // used.
                enemy = ovObject.gameObject;
            }
        }

        // 적의 위치 
        if (enemy != null)
        {
            m_info.m_enemyPosition = enemy.transform.position;
        }

        // Stays 0 when no enemy is seen, and m_enemyPosition keeps its old value. Attack checks
        // the count first, so a distance of 0 is never read as in range.
        m_info.m_enemyDistance = 0;

        // 적과의 거리
        if (m_info.m_enemyCount > 0)
        {
            m_info.m_enemyDistance = Vector3.Distance(gameObject.transform.position,
                 enemy.transform.position);
        }
    }
    /// <summary>
    /// An enemy must have a Motor and a tag different from this object's.
    /// </summary>
    bool CheckEnemy(GameObject other)
    {
        if (other.GetComponent<Motor>() == null)
            return false;

        if (gameObject.tag == other.tag)
            return false;

        return true;
    }

    Collider[] SearchSight()
    {

        // Example: an m_sight of 10 gives a sphere of radius 5 centred 3 ahead, reaching from 2
        // behind to 8 ahead.
        Vector3 center = transform.position + (transform.forward * (m_sight * 0.3f));
        return Physics.OverlapSphere(center, m_sight * 0.5f);
    }

    GameObject SearchEnemy()
    {
        Collider[] cols = SearchSight();

        foreach (Collider col in cols)
        {
            if (col.gameObject == gameObject)
                continue;

            if (CheckEnemy(col.gameObject))
            {
                // Returns the first match, while UpdateAiInformation keeps the last.
                return col.gameObject;
            }
        }
        return null;
    }

    void OnDrawGizmos()
    {

        // Mirrors SearchSight, so the gizmo shows the real search sphere.
        Vector3 center = transform.position + (transform.forward * (m_sight * 0.3f));
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(center, m_sight * 0.5f);

        Gizmos.DrawLine(transform.position, transform.position + (transform.forward * m_sight));


    }


}

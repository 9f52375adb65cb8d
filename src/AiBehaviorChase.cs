/*
 * Drives a chase by letting a NavMeshAgent plan the path while a Motor does the moving. OnAiChase,
 * picked by BroadcastMessage through its method name, stores the target and sets the agent's
 * destination; each frame after that, unless the Motor is under m_useControl, the agent's velocity
 * becomes the Motor's move direction.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.NavMeshAgent))]
public class AiBehaviorChase : MonoBehaviour
{
    bool m_hasTarget = false;
    UnityEngine.NavMeshAgent m_navAgent;





    Motor m_motor;
    Vector3 m_targetPosition = Vector3.zero;
    
    // Use this for initialization
    void Start()
    {
        m_motor = GetComponent<Motor>();

        m_navAgent = GetComponent<NavMeshAgent>();

        // With both off the agent never moves or turns the transform itself, so only its velocity
        // is read and the Motor stays in charge of the body.
        m_navAgent.updatePosition = false;
        m_navAgent.updateRotation = false;

        m_navAgent.speed = 1.0f;
        m_navAgent.acceleration = 2.0f;
        m_navAgent.angularSpeed = 180;
        
        m_navAgent.stoppingDistance = 1.5f;
        
        // NavMesh 에이젼트 설정
        m_navAgent.radius = collider.bounds.size.x * 0.25f;
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_hasTarget)
        {
            return;
        }
        if (m_motor.m_useControl)
        {
            return;
        }

        // 이동을 담당하는 부분
        m_motor.m_controlMoveDir = m_navAgent.velocity;

        // rotation을 보정합니다.(만약 전방이 이동방향이라고 있으면 이 코드는 없어도 된다.)
        if (m_navAgent.velocity.magnitude < 0.01f)
        {
            // A near-zero velocity gives no facing, so the turn points at the stored target
            // position instead.
            m_motor.m_controlTurnDir = Vector3.Normalize(m_targetPosition - transform.position);
        }
    }


    void OnAiChase(AiState ais)
    {
        m_hasTarget = true;
        m_targetPosition = ais.m_info.m_enemyPosition;
        m_navAgent.SetDestination(ais.m_info.m_enemyPosition);
    }
}

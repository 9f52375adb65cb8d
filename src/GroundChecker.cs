/*
 * Casts a short ray straight down each frame and records whether the object stands on ground, the
 * distance, surface normal and slope angle, and how long contact has lasted. Other code reads
 * these public fields, and CheckGround can also be called directly for a fresh result.
 */
using UnityEngine;
using BattleSystem;

public class GroundChecker : MonoBehaviour
{
    public float m_rayLength = 0.5f;
    public float m_checkDist = 0.05f;

    public bool m_useGroundNormal = false;

    public bool m_isGround = false;
    public float m_groundDist = 0.0f;
    public float m_groundTime = 0.0f;
    public Vector3 m_groundNormal = Vector3.up;
    public Vector3 m_groundPosition = Vector3.zero;

    public float m_slopeAngle = 0.0f;

    public Vector3 m_defaultNormal = Vector3.up;
    public RaycastHit m_hit;

    void Start()
    {
        m_groundDist = 0.0f;
        m_groundTime = 0.0f;
    }
    void Update()
    {
        CheckGround();
    }
    public void CheckGround()
    {
        m_isGround = false;
        m_groundDist = m_rayLength;
        m_slopeAngle = 0.0f;
        // Without a hit, the normal falls back to the horizontal offset from the parent with a
        // fixed 0.15 up part, normalized, so an offset of (1, 0, 0) gives about (0.989, 0.148, 0).
        // This needs a parent transform.
        Vector3 vTemp = transform.position - transform.parent.position;
        vTemp.y = 0.15f;
        m_groundNormal = vTemp.normalized;
        // Mask 1 tests only the Default layer; triggers and colliders tagged Player do not count
        // as ground.
        if (Physics.Raycast(transform.position, Vector3.down, out m_hit, m_rayLength, 1) && !m_hit.collider.isTrigger && m_hit.collider.tag != "Player")
        {
            m_groundDist = m_hit.distance;
            m_groundNormal = m_hit.normal;
            m_groundPosition = m_hit.point;
            m_slopeAngle = Vector3.Angle(m_groundNormal, Vector3.up);
            // A hit within the ray but farther than m_checkDist (0.05 by default) still updates
            // distance and slope, but does not count as ground.
            if (m_groundDist < m_checkDist)
            {
                m_isGround = true;
            }
        }
        // Contact time grows by frame time while grounded and drops to 0 on the first frame
        // without ground.
        m_groundTime = m_isGround ? m_groundTime + Time.deltaTime : 0.0f;
    }
    void OnDrawGizmos()
    {        
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(transform.position, transform.position + Vector3.down * m_rayLength);

        if (m_isGround)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, m_hit.point);
            Gizmos.DrawSphere(m_hit.point, 0.05f);
        }
    }    
}

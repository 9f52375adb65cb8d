/*
 * Keeps this object near the selected player plus m_offset, easing it there with SmoothDamp capped
 * at m_maxSpeed; it stays still until OnPlayerSelected supplies a target.
 */
using UnityEngine;

public class CharacterFollowLight : MonoBehaviour 
{
    /// <summary>
    /// ターゲットからのオフセット
    /// </summary>
    public Vector3 m_offset;

    private GameObject m_target = null;

	// Use this for initialization
	void Start () 
    {

        
	}

    public float m_smooth = 1.0f;
    public float m_maxSpeed = 10.0f;
    private Vector3 m_vel = Vector3.zero;
    // Update is called once per frame
	void Update () 
	{
        if (m_target == null)
        {
            return;
        }

        Vector3 pos = m_target.transform.position + m_offset;

        transform.position = Vector3.SmoothDamp(transform.position, pos, ref m_vel, m_smooth, m_maxSpeed, Time.deltaTime);
	}

    void OnPlayerSelected(GameObject player)
    {
        m_target =player;
        m_vel = Vector3.zero;
        if (m_target == null)
            return;
        // Jumps to half the offset and clears the velocity, so the easing starts fresh from near
        // the new player.
        transform.position = player.transform.position + m_offset * 0.5f ;
    
    }
}

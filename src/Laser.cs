/*
 * Grows a line from the object along its forward axis at m_speed units per second, for m_life
 * seconds. Each frame the line width comes from m_widthCurve at the normalized time, clamped to
 * the range 0 to 1. The line is rebuilt with one vertex per m_dt step, plus the origin and the
 * tip. After m_life seconds, Update returns early, so the last line drawn stays as it is.
 */
using UnityEngine;

public class Laser : MonoBehaviour {


    LineRenderer m_line;

	// Use this for initialization
	void Start ()
    {
        m_line = GetComponent<LineRenderer>();
	}


    public float m_time = 0;
    public AnimationCurve m_widthCurve;
    public AnimationCurve m_speedCurve;

    public float m_speed = 1.0f;
    public float m_life = 5.0f;

    public float m_dt = 0.33333334f;

    public Laser() { }



	// Update is called once per frame
	void Update () {

        m_time += Time.deltaTime;

        if( m_time > m_life )
        {
            return;
        }



        float normalTimer = Mathf.Clamp01( m_time / m_life );

        float evWidth = m_widthCurve.Evaluate( normalTimer );
        evWidth = Mathf.Clamp01( evWidth );

        m_line.SetWidth( evWidth , evWidth );




        // For example, with m_time 0.8 and m_dt 0.333, the count is 2 + 2 = 4. The loop fills
        // index 1 at t = 0 and index 2 at t = 0.333, and the tip at 0.8 × m_speed goes into index
        // 3.
        int vertexCount = (int)(m_time / m_dt) + 2;

        int i = 0;
        float t = 0 ;

        m_line.SetVertexCount( vertexCount );
        m_line.SetPosition( 0 , transform.position );

        // The loop stops before the step that would reach m_time, so the tip is always written
        // separately at the exact elapsed distance.
        for( ; t + m_dt < m_time ; t += m_dt  )
        {
            i ++;
            m_line.SetPosition( i , transform.position + transform.forward * ( m_speed * t ) );
        }
        
        m_line.SetPosition( i + 1 , transform.position + transform.forward * ( m_speed * m_time ) );
	}
}

using UnityEngine;

public class FollowTextUI : MonoBehaviour
{
	public	Transform		m_target;
	public	Vector3			m_offset = Vector3.zero;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( m_target != null )
			transform.position = m_target.position + m_offset;
	}
}

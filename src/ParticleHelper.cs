/*
 * Counts two timers down by frame time. When the event timer crosses zero its delegates run once,
 * and when the destroy timer drops below zero the object is destroyed. A timer that starts at zero
 * or below never fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleHelper : MonoBehaviour
{
	public float m_destroyTime;

	public float m_eventTime;
	[HideInInspector]
	public List<EventDelegate> m_eventDelegate = new List<EventDelegate>();

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_eventTime > 0.0f)
		{
			m_eventTime -= Time.deltaTime;

			if (m_eventTime <= 0.0f)
			{
				EventDelegate.Execute(m_eventDelegate);
			}
		}

		if (m_destroyTime > 0.0f)
		{
			m_destroyTime -= Time.deltaTime;

			if (m_destroyTime < 0.0f)
			{
				DestroyObject(gameObject);
			}
		}
	}
}

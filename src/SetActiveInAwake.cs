/*
 * On Awake, sets the target object, or this object when none is assigned, to the configured active
 * state, then runs the configured event delegates.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetActiveInAwake : MonoBehaviour
{
	public GameObject m_targetObject;
	public bool m_activate = true;
	public List<EventDelegate> m_callMethod = new List<EventDelegate>();

	void Awake()
	{
		if (m_targetObject == null)
		{
			m_targetObject = gameObject;
		}
		
		m_targetObject.SetActive(m_activate);
		
		CallMethod();
	}
	
	public void CallMethod()
	{
		EventDelegate.Execute(m_callMethod);
	}
}

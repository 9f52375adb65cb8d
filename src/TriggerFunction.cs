/*
 * Fires a configured action when a collider whose tag passes the filter enters, stays in or leaves
 * this trigger, as m_trigger selects. m_type picks the action: running NGUI event delegates,
 * broadcasting a PlayMaker event by name, or sending m_functionName by SendMessage. SendMessage
 * goes to one object (optionally with its children), to every active object found, or to every
 * object found.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/ZenlaDex/Trigger Function")]
public class TriggerFunction : MonoBehaviour
{
	[HideInInspector]
	public List<string> m_tags;
	public Type m_type = Type.EventDelegate;
	[HideInInspector]
	public BoradcastType m_boradcastType;
	public Trigger m_trigger = Trigger.OnTriggerEnter;
	[HideInInspector]
	public GameObject m_targetObject;
	[HideInInspector]
	public bool m_includeChildren;
	[HideInInspector]
	public string m_functionName;
	[HideInInspector]
	public string m_eventName;
	[HideInInspector]
	public List<EventDelegate> m_eventDelegate = new List<EventDelegate>();
	
	public bool m_showGizmo = true;
	
	public enum Type
	{
		EventDelegate,
		BroadcastMessage,
		BroadcastPlayMakerEvent,
	}
	
	public enum Trigger
	{
		OnTriggerEnter,
		/// <summary>
		/// Unity calls OnTriggerStay on each physics step while the collider remains inside, so
		/// with this trigger Send can run many times.
		/// </summary>
		OnTriggerStay,
		OnTriggerExit,
	}
	
	public enum BoradcastType
	{
		TotalGameObject,
		AllEnabledGameObject,
		SpecifyGameObject,
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (!enabled)
			return;
		
		if (m_trigger == Trigger.OnTriggerEnter)
		{
			if (CheckTags(other))
				Send();
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (!enabled)
			return;
		
		if (m_trigger == Trigger.OnTriggerStay)
		{
			if (CheckTags(other))
				Send();
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (!enabled)
			return;
		
		if (m_trigger == Trigger.OnTriggerExit)
		{
			if (CheckTags(other))
				Send();
		}
	}
	
	bool CheckTags(Collider other)
	{
		// An empty tag list accepts every collider; otherwise the other collider's tag must match
		// a listed entry exactly.
		return (m_tags.Count == 0 || m_tags.Contains(other.tag));
	}
	
	void Send()
	{
		switch (m_type)
		{
		case Type.EventDelegate:
			EventDelegate.Execute(m_eventDelegate);
			break;
			
		case Type.BroadcastPlayMakerEvent:
			PlayMakerFSM.BroadcastEvent(m_eventName);
			break;
			
		case Type.BroadcastMessage:
			// For BroadcastMessage, m_boradcastType then chooses the scope of the send.
			switch (m_boradcastType)
			{
			case BoradcastType.TotalGameObject:
				SendTotalGameObject();
				break;
				
			case BoradcastType.AllEnabledGameObject:
				SendAllEnabledGameObject();
				break;
				
			case BoradcastType.SpecifyGameObject:
				SendSpecifyGameObject();
				break;
			}
			break;
		}
	}
	
	void SendSpecifyGameObject()
	{
		if (string.IsNullOrEmpty(m_functionName))
			return;
		
		if (m_targetObject == null)
		{
			// A missing target falls back to this object, and the field keeps that value for later
			// sends.
			m_targetObject = gameObject;
		}
		
		if (m_includeChildren)
		{
			// GetComponentsInChildren also returns the target's own transform, so the target gets
			// the message along with its children. This object is passed as the message argument.
			Transform[] transforms = m_targetObject.GetComponentsInChildren<Transform>();
			for (int i = 0, imax = transforms.Length; i < imax; ++i)
			{
				Transform t = transforms[i];
				t.gameObject.SendMessage(m_functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			m_targetObject.SendMessage(m_functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void SendAllEnabledGameObject()
	{
		// Unlike the specified-object send, these broadcasts pass no argument with the message.
		GameObject[] gos = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		for (int i = 0, imax = gos.Length; i < imax; i++)
		{
			if (gos[i].activeInHierarchy)
			{
				gos[i].SendMessage (m_functionName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void SendTotalGameObject()
	{
		GameObject[] gos = FindObjectsOfType (typeof (GameObject)) as GameObject[];
		
		
		for (int i = 0, imax = gos.Length; i < imax; i++)
		{
			gos[i].SendMessage (m_functionName, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnDrawGizmos()
	{
		if (m_showGizmo)
		{
			Gizmos.color = Color.blue;
			// The gizmo box is taken from the attached collider's world bounds, so it needs a
			// collider on this object.
			Gizmos.DrawWireCube(collider.bounds.center, collider.bounds.size);
		}
	}
}

/*
 * Fires a configured action on the NGUI input event chosen by m_trigger: click, double click,
 * press, release, hover in or hover out. Send picks the action by m_type: it runs the event
 * delegates, broadcasts a PlayMaker event, or sends m_functionName by SendMessage. SendMessage
 * goes to one object with optional children, to every active object found, or to all objects
 * found.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/ZenlaDex/UI Button Function(jdoe)")]
public class UIButtonFunction : MonoBehaviour
{
	// Type
	public Type m_type = Type.EventDelegate;
	// BoradcastType
	[HideInInspector]
	public BoradcastType m_boradcastType;
	public Trigger m_trigger = Trigger.OnClick;
	[HideInInspector]
	public GameObject m_targetObject = null;
	[HideInInspector]
	public bool m_includeChildren = false;
	[HideInInspector]
	public string m_functionName;
	[HideInInspector]
	public string m_eventName;
	[HideInInspector]
	public List<EventDelegate> m_eventDelegate = new List<EventDelegate>();

	public enum Type
	{
		EventDelegate,
		BroadcastMessage,
		BroadcastPlayMakerEvent,
	}
	
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}
	
	public enum BoradcastType
	{
		TotalGameObject,
		AllEnabledGameObject,
		SpecifyGameObject,
	}
	
	/// <summary>
	/// Set in Start, so OnEnable re-sends hover state only when the component is enabled again
	/// later, not on the first enable before Start.
	/// </summary>
	private bool m_started = false;

	void Start ()
	{
		m_started = true;
	}

	void OnEnable ()
	{
		if (m_started)
		{
			// Being re-enabled under the cursor counts as hovering, so an OnMouseOver trigger
			// fires again; when not highlighted, an OnMouseOut trigger fires instead.
			OnHover(UICamera.IsHighlighted(gameObject));
		}
	}
	
	void OnHover (bool isOver)
	{
		if (!enabled)
			return;
		
		if ((isOver && m_trigger == Trigger.OnMouseOver) || (!isOver && m_trigger == Trigger.OnMouseOut))
		{
			Send();
		}
	}
	
	void OnPress (bool isPressed)
	{
		if (!enabled)
			return;
		
		if ((isPressed && m_trigger == Trigger.OnPress) || (!isPressed && m_trigger == Trigger.OnRelease))
		{
			Send();
		}
	}

	void OnSelect (bool isSelected)
	{
		if (!enabled)
			return;

		// Deselection always maps to hover-out, while selection maps to hover-in only under the
		// controller scheme, so controller focus can drive hover triggers.
		if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
		{
			OnHover(isSelected);
		}
	}
	
	void OnClick ()
	{
		if (enabled && m_trigger == Trigger.OnClick)
		{
			Send();
		}
	}
	
	void OnDoubleClick ()
	{
		if (enabled && m_trigger == Trigger.OnDoubleClick)
		{
			Send();
		}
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
			// For BroadcastMessage, m_boradcastType chooses whether the message goes to every
			// found object, only active ones, or a specified object.
			switch(m_boradcastType)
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
			// clicks.
			m_targetObject = gameObject;
		}
		
		if (m_includeChildren)
		{
			// The returned array includes the target's own transform, so the target gets the
			// message along with its children. This button object is passed as the argument.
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
		GameObject[] gos = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		for (int i = 0, imax = gos.Length; i < imax; i++)
		{
			if (gos[i].activeInHierarchy)
			{
				// These broadcasts pass no argument and ignore objects that have no matching
				// method.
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
}

/*
 * Logs an analytics event with the configured category, action and label when NGUI sends OnClick
 * and the event type is Click.
 */
using UnityEngine;

public class UIButtonAnalyticsEvent : MonoBehaviour
{
	public EventType m_eventType = EventType.Click;
	public string m_label;
	public string m_category = "UI";
	public string m_action = "Click";

	public enum EventType
	{
		Click,
	}

	void OnClick()
	{
		if (m_eventType == EventType.Click)
		{
			Util.Analytics.LogEvent(m_category, m_action, m_label);
		}
	}
}

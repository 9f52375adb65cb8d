/*
 * After m_delay seconds, activates this object's children on each Windows platform whose flag is
 * set.
 */
using UnityEngine;

public class UIKeyInfo : MonoBehaviour
{
	public float m_delay;
	public bool m_showWindowsPlayer;
	public bool m_showWindowsWeb;
	public bool m_showWindowsEditor;
	
	// Use this for initialization
	void Start ()
	{
		Invoke("Check", m_delay);
	}

	void Update()
	{
	}

	void Check()
	{
		// Stages above 2 return here, so the children appear only when the current stage is 2 or
		// lower, and stay as they are otherwise.
		if (Game.CurrentStage > 2)
			return;

		if (((m_showWindowsPlayer && Application.platform == RuntimePlatform.WindowsPlayer) ||
		     (m_showWindowsWeb && Application.platform == RuntimePlatform.WindowsWebPlayer) ||
		     (m_showWindowsEditor && Application.platform == RuntimePlatform.WindowsEditor)))
		{
			NGUITools.SetActiveChildren(gameObject, true);
		}
	}
}

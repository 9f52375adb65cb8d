/*
 * Runs a stored multicast callback once when this component is destroyed. A level load request, a
 * level load or application quit clears the callback first, so teardown does not fire it.
 */
using UnityEngine;

public class DestroyDelegate : MonoBehaviour {
	public delegate void Delegate();
	public Delegate m_delegate;

	public void Set( Delegate del )
	{
		// += appends the callback, so every callback passed to Set runs on destroy.
		m_delegate += del;
	}
	
	void OnDestroy()
	{
		Debug.Log("OnDestroy DestroyDelegate : " + GetInstanceID());
		
		if (m_delegate != null)
		{
			Debug.Log("m_delegate() : " + GetInstanceID());
			m_delegate();
			m_delegate = null;
		}		
	}

	void OnLevelLoadRequest()
	{
		// remove holder
		m_delegate = null;
	}

	void OnLevelWasLoaded(int level)
	{
		m_delegate = null;
		Debug.Log("OnLevelWasLoaded : " + GetInstanceID());
	}

	void OnApplicationQuit()
	{
		m_delegate = null;
		Debug.Log("OnApplicationQuit : " + GetInstanceID());
	}
}

/*
 * Keeps one live copy of each sound bank, identified by a random nonzero index, and counts its
 * users. On Awake, a copy whose index matches a listed bank adds a reference to that bank and
 * destroys itself. An unmatched copy takes the reference itself, detaches from its parent and
 * joins the static list. Either way the former parent gets a DestroyDelegate that releases the
 * reference.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(DynamicSoundGroupCreator))]
public class DynamicSoundBank : MonoBehaviour {
	public int m_ref = 0;
	public int m_index = 0;
	private bool m_quit = false;
	public float m_destroyTime = 5.0f;
	
	public static List<DynamicSoundBank> g_list = new List<DynamicSoundBank>();
	
	public void Reset()
	{
		if (m_index == 0)
			RandIndex();
	}
	
	public void RandIndex()
	{
		// The int overload of Range excludes its upper bound, so the index falls in 1 to
		// Int32.MaxValue-1 and is never the unset value 0.
		m_index = UnityEngine.Random.Range(1, System.Int32.MaxValue);
	}

	void Check()
	{
		foreach (DynamicSoundBank bank in g_list)
		{
			if (m_index == bank.m_index)
			{
				m_index = 0;
				bank.AddRef();
				transform.parent.gameObject.AddComponent<DestroyDelegate>().Set(bank.CallbackDestory);
				Destroy (gameObject);
				return;
			}
		}

		AddRef();
		transform.parent.gameObject.AddComponent<DestroyDelegate>().Set(CallbackDestory);
		transform.parent = null;
		g_list.Add(this);
	}
	
	void AddRef()
	{
		++m_ref;
		CancelInvoke();
	}	
	
	public void CallbackDestory()
	{
		--m_ref;
		
		// At zero references, CheckDestroy runs after m_destroyTime seconds unless AddRef cancels
		// it first. m_quit stops this scheduling once the bank is disabled or a level load or quit
		// has begun.
		if (m_ref <= 0 && !m_quit)
		{
			Invoke("CheckDestroy", m_destroyTime);
		}	
	}
	
	void CheckDestroy()
	{
		if (m_ref <= 0)
		{
			Destroy(gameObject);
		}
	}
	
	void OnLevelWasLoaded(int level)
	{
		m_quit = true;
		Debug.Log("OnLevelWasLoaded : " + m_index);
	}
	
	void OnLevelLoadRequest()
	{
		m_quit = true;
		m_index = 0;
		
		DestroyImmediate(gameObject);
	}
	
	void OnApplicationQuit()
	{
		m_quit = true;
	}
	
	void OnDisable()
	{
		Debug.Log("OnDisable : " + m_index);
		m_quit = true;
		m_index = 0;
	}

	void OnDestroy() {
		if (!g_list.Contains(this))
			return;
		
		Debug.Log("OnDestroy : " + m_index);
		
		if (MasterAudio.SafeInstance != null)
		{
			Debug.Log("Final OnDestroy : " + m_index);
			g_list.Remove(this);
		}
	}
	
	// Use this for initialization
	void Awake () {
		Check();
	}
	
	void Start()
	{
		Debug.Log("Start - TestDynamicSoundGroupDelete " + GetInstanceID());
	}
}

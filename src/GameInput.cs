/*
 * Holds named input for one frame at a time: axes, camera-relative copies of them, and button
 * press counts. OnButton counts presses and every LateUpdate clears them, so GetButton only sees
 * presses made earlier in the same frame. Stored raw axes shrink by 10% in each LateUpdate.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ゲーム入力
/// </summary>
public class GameInput : Singleton<GameInput>
{
	private Hashtable m_hashAxis = new Hashtable();
	private Hashtable m_hashAxisCam = new Hashtable();
	private Hashtable m_hashButton = new Hashtable();


	public Vector3 GetAxis(string name)
	{
		if(m_hashAxis.Contains(name))
		{
			return (Vector3)m_hashAxis[name];
		}
		
		return Vector3.zero;
	}


	public void SetAxis(string name , Vector3 value)
	{
		

		m_hashAxis[name] = value;
		// The camera-relative copy is computed only here and is not decayed in LateUpdate, so it
		// holds its value until the next SetAxis or Reset.
		m_hashAxisCam[name] = UtilEtc.TransformCameraControlDirction(value);
	}

	public Vector3 GetAxisCam(string name)
	{
        if (m_hashAxisCam.Contains(name))
        {
           
            return (Vector3)m_hashAxisCam[name];
        }

		return Vector3.zero;
	}

	public int GetButton(string name)
	{
		if(m_hashButton.Contains(name))
		{
			return (int)m_hashButton[name];
		}
		
		return 0;
	}

	public void OnButton(string name)
	{
		
		if(!m_hashButton.Contains(name))
		{
			m_hashButton[name] = 0;
		}
		
		int value = (int)m_hashButton[name];
		value ++;
		
		m_hashButton[name] = value;
	}


	void LateUpdate()
	{
		m_hashButton.Clear ();

		foreach(object k in new ArrayList(m_hashAxis.Keys))
		{
			Vector3 val = (Vector3)m_hashAxis[k];
			val *= 0.9f;
			m_hashAxis[k] = val;
		}

	}
	private void OnDisable()
	{
		Debug.Log("Input Disable");

	}

    /// <summary>
    /// リセット
    /// </summary>
    internal void Reset()
    {
        m_hashAxis.Clear();
        m_hashAxisCam.Clear();
        m_hashButton.Clear();

    }
}

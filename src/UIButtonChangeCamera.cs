/*
 * On each click, steps the follow camera to the next preset height and distance. The preset number
 * is shown on a child label and the chosen index is saved in PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class CameraSet
{
	public float m_distance;
	public float m_height;
}

public class UIButtonChangeCamera : MonoBehaviour {

	public CameraSet[] m_cameraSet;

	private int m_index;

	// Use this for initialization
	void Start () {
		MotorFollowCam camera = GameObject.FindObjectOfType<MotorFollowCam>();
		
		// Preset 0 is overwritten with the camera's current values, so the first preset is always
		// the scene's own setup.
		m_cameraSet[0].m_height = camera.m_height;
		m_cameraSet[0].m_distance = camera.m_distance;
		
		m_index = PlayerPrefs.GetInt("CameraIndex", 0);
		
		ChangeCamera(m_index);
	}

	void OnClick()
	{
		++m_index;

		ChangeCamera(m_index);
	}
	
	void ChangeCamera(int index)
	{
		// Wraps the index: with 3 presets, index 4 selects preset 1, shown as "Camera 2". m_index
		// itself keeps counting up.
		index %= m_cameraSet.Length;
		
		MotorFollowCam camera = GameObject.FindObjectOfType<MotorFollowCam>();
		
		camera.m_height = m_cameraSet[index].m_height;
		camera.m_distance = m_cameraSet[index].m_distance;
		
		UILabel label = GetComponentInChildren<UILabel>();
		
		label.text = "Camera\n" + (index+1).ToString();
		
		PlayerPrefs.SetInt("CameraIndex", index);
	}
}

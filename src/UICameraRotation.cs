/*
 * Lets a drag on this widget move the follow camera's eye sideways along the camera's right axis
 * and change its height. The object named PadMove is hidden while the press or drag lasts.
 */
using UnityEngine;

public class UICameraRotation : MonoBehaviour {

	private GameObject m_pad;

	public float m_xSpeed = 1.0f;
	public float m_ySpeed = 1.0f;

	// Use this for initialization
	void Start ()
	{
	
	}

	void Update ()
	{
		Vector3 pos = transform.localPosition;
		// Each frame the widget's local position shrinks by 10 percent, so an offset of 10 becomes
		// 9, then 8.1, easing back to zero.
		pos *= 0.9f;

		transform.localPosition = pos;
	}
	
	void OnDrag(Vector2 delta)
	{
		MotorFollowCam camera = GameObject.FindObjectOfType<MotorFollowCam>();

		camera.m_posEye += camera.transform.right * delta.x * Time.smoothDeltaTime * m_xSpeed;
		camera.m_height += delta.y * Time.smoothDeltaTime * m_ySpeed;
	}

	/// <summary>
	/// PadMove is found only on press; release re-activates the remembered object.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			GameObject pad = GameObject.Find("PadMove");

			if (pad != null)
			{
				m_pad = pad;
				m_pad.SetActive(false);
			}
		}
		else
		{
			if (m_pad != null)
			{
				m_pad.SetActive(true);
			}
		}
	}

	void OnDragStart()
	{
		GameObject pad = GameObject.Find("PadMove");

		if (pad != null)
		{
			m_pad = pad;
			m_pad.SetActive(false);
		}
	}

	void OnDragEnd()
	{
		if (m_pad != null)
		{
			m_pad.SetActive(true);
		}
	}
}

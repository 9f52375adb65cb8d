// Stand-in for NGUI: widgets, buttons, toggles, bars, popup list, grid, panel, camera. Keep state, draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIPanel : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;

	// the host sends OnClick as a message
	void OnClick()
	{
		if (enabled && isEnabled)
			EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private bool m_value;

	public bool value
	{
		get { return m_value; }
		set
		{
			if (m_value == value)
				return;
			// turning one on turns the others of its group off first
			if (value && group != 0)
			{
				foreach (UIToggle t in Object.FindObjectsOfType(typeof(UIToggle)))
				{
					if (t != this && t.group == group)
						t.value = false;
				}
			}
			m_value = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private float m_value = 1f;

	public float value
	{
		get { return m_value; }
		set
		{
			value = Mathf.Clamp01(value);
			if (m_value == value)
				return;
			m_value = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private string m_value;

	public string value
	{
		get { return m_value; }
		set
		{
			if (m_value == value)
				return;
			m_value = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			float z = c.localPosition.z;
			c.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * i, 0f, z) : new Vector3(0f, -cellHeight * i, z);
		}
	}
}

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
		Controller,
	}

	public enum EventType
	{
		World_3D,
		UI_3D,
		World_2D,
		UI_2D,
	}

	// input state the host sets
	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static Vector2 lastTouchPosition;
	public static GameObject hoveredObject;

	public EventType eventType = EventType.UI_3D;

	public static bool IsHighlighted(GameObject go)
	{
		return go != null && hoveredObject == go;
	}

	// the UI camera that sees a layer is the one on that layer
	public static UICamera FindCameraForLayer(int layer)
	{
		// This matches cameras by the layer of their GameObject; NGUI instead returns the first UI
		// camera whose culling mask includes the layer.
		foreach (UICamera c in Object.FindObjectsOfType(typeof(UICamera)))
		{
			if (c.gameObject.layer == layer)
				return c;
		}
		return null;
	}
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public bool disableIfInvisible = true;

	/// <summary>
	/// This copies the target's world position and ignores disableIfInvisible; NGUI maps the target
	/// through the game camera's screen point into the UI camera and hides its children when the
	/// target is off screen.
	/// </summary>
	void LateUpdate()
	{
		if (target != null)
			transform.position = target.position;
	}
}

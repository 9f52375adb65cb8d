/*
 * Debug tool that fires rigidbody primitives from the camera. The window picks a shape and its
 * mass, size and speed, and releasing the left mouse button while holding left Ctrl spawns that
 * shape towards the cursor.
 */
using UnityEngine;

public class DebugTool_Physics : DebugTool
{
	/// <summary>
	/// Index 0 turns spawning off; indices 1 to 4 match the switch cases in Update.
	/// </summary>
	string[] m_primitiveTools = new string[]{"None", "Sphere", "Box", "Capsule", "Cylinder"};

	int m_primitiveType = 0;
	float m_size = 1;
	float m_speed = 45;
	float m_mass = 1;

	void Update()
	{
		if (Input.GetKey(KeyCode.LeftControl)) {
			if(Input.GetMouseButtonUp(0)) {
				if (m_primitiveType != 0) {
					GameObject go = null;
					switch(m_primitiveType) {
					case 1:
						go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
						break;
					case 2:
						go = GameObject.CreatePrimitive(PrimitiveType.Cube);
						break;
					case 3:
						go = GameObject.CreatePrimitive(PrimitiveType.Capsule);
						break;
					case 4:
						go = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
						break;
					}

					Rigidbody rigidbody = go.AddComponent<Rigidbody>();
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					// Spawns twice the near clip distance along the ray, just in front of the
					// view; e.g. a near plane of 0.3 places it 0.6 units out.
					go.transform.position = Camera.main.transform.position + ray.direction*Camera.main.nearClipPlane*2;
					rigidbody.mass = m_mass;
					// Launch velocity is the ray direction times speed, so the default sends it at
					// 45 units per second.
					rigidbody.velocity = ray.direction*m_speed;
					go.transform.localScale= Vector3.one*m_size;
				}
			}
		}
	}

	void OnGUI()
	{
		Window("Physics", OnWindow);
	}

	void OnWindow(int windowID)
	{
		m_primitiveType = GUILayout.Toolbar(m_primitiveType, m_primitiveTools);
		// Sliders are shown only while a shape is selected.
		if (m_primitiveType != 0) {
			
			GUILayout.Label("Mass : "+m_mass);
			m_mass = GUILayout.HorizontalSlider(m_mass, 1, 10);

			GUILayout.Label("Size : "+m_size);
			m_size = GUILayout.HorizontalSlider(m_size, 0.1f, 5);

			GUILayout.Label("Speed: "+m_speed);
			m_speed = GUILayout.HorizontalSlider(m_speed, 1, 100);
		}
	
		DragWindow();
	}
}

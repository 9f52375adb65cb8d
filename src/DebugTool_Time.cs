/*
 * Debug window for timing tests: it sets Time.timeScale from preset values and adds an artificial
 * stall to every frame to simulate slow frames.
 */
using UnityEngine;

public class DebugTool_Time : DebugTool
{
	private float m_drop = 0;
	private float[] m_timeScale = new float[6]{1, 0.3f, 0.5f, 1.5f, 2, 3};
	private float[] m_timeDrop = new float[6]{0, 0.01f, 0.02f, 0.03f, 0.05f, 0.1f};

	void Update()
	{
		if (m_drop > 0) {
			float start = Time.realtimeSinceStartup;
			// Busy-waits on real time, so a drop of 0.05 adds about 50 ms to every frame whatever
			// the time scale.
			while (start + m_drop > Time.realtimeSinceStartup) {
				
			}
		}
	}

	void OnGUI()
	{
		Window("Time", OnWindow);
	}

	void OnWindow(int windowID)
	{
		// The button shows the current scale and drop, and clicking it resets both.
		if(Button("S:" + Time.timeScale + " D:" + m_drop))
		{
			Time.timeScale = 1;
			m_drop = 0;
		}
		
		Label("dt : "+Time.deltaTime);
		Label("fix: "+Time.fixedDeltaTime);

		foreach(float time in m_timeScale) {
			if(Button("Scale " + time))	
			{
				Time.timeScale = time;
			}
		}

		foreach(float time in m_timeDrop) {
			if(Button("Drop " + time))	
			{
				m_drop = time;
			}
		}

		DragWindow();
	}
}

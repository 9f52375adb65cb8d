/*
 * An on-screen IMGUI debug panel. An FPS button is always drawn and shows or hides the rest of the
 * panel, which holds one test page (scene buttons, quality names or frame-rate values) and one
 * information page. Update samples the frame rate at a fixed interval and OnGUI reads that value.
 * The visibility flag and both page choices are written to PlayerPrefs when they change and read
 * back in Start.
 */
using UnityEngine;

public class CommonDebugTool : MonoBehaviour
{
	public enum TestModeType
	{
		None = 0,
		Scene = 1,
		Quality= 2,
		Frame= 3,
	    MAX
	}

	public enum InfoModeType
	{
		None = 0,
		System,
		RenderSetting,
		QualityLevel,
		Profiler,
		MAX
	}

	/// <summary>
	/// Whether the test and info pages are drawn; only the FPS button flips it.
	/// </summary>
	bool m_flgTestMode = false;
	/// <summary>
	/// Seconds left until the next FPS sample; starting at 0 makes the first Update sample at once.
	/// </summary>
	float m_frequencyRemain = 0;
    Vector2 scrollPosTestScene;
    Vector2 scrollPosTestQuality;
    Vector2 scrollPosTestFrameDrop;
    Vector2 scrollPosInfo;

	string m_fpsString = "fps : ";
    public int FPS { get; protected set; }
    float m_frequency = 0.5f;

	float m_buttonSX = 100;
	float m_buttonSY = 50;
	TestModeType m_testMode = TestModeType.Scene;
	InfoModeType m_infoMode = InfoModeType.System;

    public Rect windowRect = new Rect(20, 20, 120, 50);

	void Start()
	{
		// Stored modes default to 0 (None), so a first run shows no test or info page even though
		// the field initialisers pick Scene and System.
		m_testMode = (TestModeType)PlayerPrefs.GetInt("CommonDebugTool.m_testMode", 0);
		m_infoMode = (InfoModeType)PlayerPrefs.GetInt("CommonDebugTool.m_infoMode", 0);

		// The flag is stored as the text from bool.ToString, which bool.Parse reads back; the
		// default "True" shows the panel on first run.
		m_flgTestMode = bool.Parse(PlayerPrefs.GetString("CommonDebugTool.m_flgTestMode", "True"));
	}

	void Update()
	{
		m_frequencyRemain -= Time.smoothDeltaTime;
		// FPS is refreshed every m_frequency seconds, not every frame; e.g. a smoothed delta of
		// 0.02 s gives 50.
		if (m_frequencyRemain < 0) {
			m_frequencyRemain = m_frequency;
			FPS = (int)(1/Time.smoothDeltaTime);
		}
	}

	void OnGUI()
	{
		GUI_FPS();
		// The FPS button is drawn before this check, so the hidden panel can always be reopened.
		if (!m_flgTestMode) return;
		GUI_TestMode();
		GUI_InfoMode();
	}

	void GUI_FPS()
	{
        if (GUILayout.Button(m_fpsString + FPS, GUILayout.Width(m_buttonSX)))
        {
			m_flgTestMode = !m_flgTestMode;
            PlayerPrefs.SetString("CommonDebugTool.m_flgTestMode", m_flgTestMode.ToString());
		}
	}

	void GUI_TestMode()
	{
		GUILayout.BeginHorizontal(GUILayout.Width(100));
		if (GUILayout.Button(m_testMode.ToString(), GUILayout.Width(55), GUILayout.Height(m_buttonSY))) {
			ChangeTestMode();
		}
		if (GUILayout.Button("Info", GUILayout.Width(40), GUILayout.Height(m_buttonSY))) {
			ChangeInfoMode();
		}
		GUILayout.EndHorizontal();
		
		switch (m_testMode) {
		case TestModeType.Scene:
			scrollPosTestScene = GUILayout.BeginScrollView(scrollPosTestScene, false, false, GUILayout.Width(125));
			GUI_Scene();
			GUILayout.EndScrollView();
			break;
		case TestModeType.Quality:
            scrollPosTestQuality = GUILayout.BeginScrollView(scrollPosTestQuality, false, false, GUILayout.Width(125));
			GUI_Quality();
			GUILayout.EndScrollView();
			break;
		case TestModeType.Frame:
            scrollPosTestFrameDrop = GUILayout.BeginScrollView(scrollPosTestFrameDrop, false, false, GUILayout.Width(125));
			GUI_FrameDrop();
			GUILayout.EndScrollView();
			break;
		}
	}

	void ChangeTestMode()
	{
		// Steps None, Scene, Quality, Frame and wraps back to None on reaching MAX, saving the new
		// choice.
		int mode = (int)m_testMode+1;
		if (mode >= (int)TestModeType.MAX) {
			mode = (int)TestModeType.None;
		}
		m_testMode = (TestModeType)mode;
		PlayerPrefs.SetInt("CommonDebugTool.m_testMode", (int)m_testMode);
	}

	void ChangeInfoMode()
	{
		// Same wrap-around cycle over the info pages, ending at None before Profiler comes round
		// again.
		int mode = (int)m_infoMode+1;
		if (mode >= (int)InfoModeType.MAX) {
			mode = (int)InfoModeType.None;
		}
		m_infoMode = (InfoModeType)mode;
		PlayerPrefs.SetInt("CommonDebugTool.m_infoMode", (int)m_infoMode);
	}

	void GUI_InfoMode()
	{
		string text = null;
		switch (m_infoMode) {
		case InfoModeType.System:
			text = Util.Infomation.SystemText();
			break;
		case InfoModeType.RenderSetting:
			text = Util.Infomation.RenderSettingText();
			break;
		case InfoModeType.QualityLevel:
			text = Util.Infomation.QualityText();
			break;
		case InfoModeType.Profiler:
			text = Util.Infomation.ProfilerText();
			break;
		// None returns before the scroll view, so no empty text area is drawn.
		case InfoModeType.None:
			return;
		}

        scrollPosInfo = GUILayout.BeginScrollView(scrollPosInfo, false, false, GUILayout.Height(250));
		GUILayout.TextArea(text);
        GUILayout.EndScrollView();
	}

	void GUI_Scene()
	{
		// One button per scene in the build settings; clicking loads the scene with that index.
		for (int i=0; i<Application.levelCount; i++) {
			if (GUILayout.Button("Scene "+i, GUILayout.Width(m_buttonSX), GUILayout.Height(m_buttonSY))) {
				Application.LoadLevel(i);
			}
		}
	}

	void GUI_Quality()
	{
		string[] names = QualitySettings.names;
		foreach(string qualityName in names) {
			GUILayout.Button(qualityName, GUILayout.Width(m_buttonSX), GUILayout.Height(m_buttonSY));
		}
	}

	void GUI_FrameDrop()
	{
		float[] frameDrop = new float[7]{60, 50, 40, 30, 20, 10, 5};
		foreach(float frame in frameDrop)
		{
			GUILayout.Button(frame.ToString(), GUILayout.Width(m_buttonSX), GUILayout.Height(m_buttonSY));
		}

		// Window id 0 is drawn each frame and its returned rect is stored back, so a dragged
		// position carries over to the next frame.
		windowRect = GUI.Window (0, windowRect, DoMyWindow, "My Window");
	}

    void DoMyWindow(int windowID)
    {
        float[] frameDrop = new float[7] { 60, 50, 40, 30, 20, 10, 5 };
        foreach (float frame in frameDrop)
        {
            GUILayout.Button(frame.ToString(), GUILayout.Width(m_buttonSX), GUILayout.Height(m_buttonSY));
        }

        // With no rect argument the whole window acts as the drag handle.
        GUI.DragWindow();
    }
}

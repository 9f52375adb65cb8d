/*
 * Debug window that edits the first Amplify Motion effect's settings live through IMGUI controls.
 * It draws nothing when no such effect exists.
 */
using UnityEngine;

public class DebugTool_MotionBlur : DebugTool
{
	/// <summary>
	/// Toolbar labels; the selected index is cast straight to AmplifyMotion.Quality, so their order
	/// must follow that enum's values.
	/// </summary>
	string[] m_blurType = new string[]{"Mobile", "Standard", "SoftEdge"};

	void OnGUI()
	{
		Window("MotionBlur", OnWindow);
	}

	void OnWindow(int windowID)
	{

		AmplifyMotionEffectBase mb = AmplifyMotionEffectBase.FirstInstance;
		if(mb == null) return;

		mb.enabled = GUILayout.Toggle(mb.enabled, "Enabled");
		mb.QualityLevel = (AmplifyMotion.Quality)GUILayout.Toolbar((int)mb.QualityLevel, m_blurType);
		mb.AutoRegisterObjs = GUILayout.Toggle(mb.AutoRegisterObjs, "AutoRegisterObjs");

		GUILayout.Label("QualitySteps : "+mb.QualitySteps);
		// The slider returns a float and the cast truncates, so 19.7 becomes 19 steps.
		mb.QualitySteps = (int)GUILayout.HorizontalSlider((float)mb.QualitySteps, 0, 20);

		GUILayout.Label("MotionScale : "+mb.MotionScale);
		mb.MotionScale = GUILayout.HorizontalSlider(mb.MotionScale, 0, 10);
		mb.MotionScale = Util.Math.Cut(mb.MotionScale, 1);

		GUILayout.Label("MinVelocity: "+mb.MinVelocity);
		mb.MinVelocity = GUILayout.HorizontalSlider(mb.MinVelocity, 0, 20);
		mb.MinVelocity = Util.Math.Cut(mb.MinVelocity, 1);

		GUILayout.Label("MaxVelocity: "+mb.MaxVelocity);
		mb.MaxVelocity = GUILayout.HorizontalSlider(mb.MaxVelocity, 0, 20);
		mb.MaxVelocity = Util.Math.Cut(mb.MaxVelocity, 1);

		GUILayout.Label("WorkerThreads: "+mb.workerThreads);
		// Same truncation as QualitySteps, giving whole thread counts from 0 to 10.
		mb.workerThreads = (int)GUILayout.HorizontalSlider((float)mb.workerThreads, 0, 10);
		mb.DebugMode = GUILayout.Toggle(mb.DebugMode, "DebugMode");

		DragWindow();
	}
}

/*
 * Drives the debug tool windows through queued GUI clicks and reads back what was drawn, what was
 * stored in PlayerPrefs and which engine settings changed. Clicks are matched by button text, so
 * each check depends on the label that a previous click left on screen.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugToolTests : Scene
{
	/// <summary>
	/// Queues a click on the button with this text and runs one frame so the GUI pass handles it.
	/// </summary>
	static void Click(string text)
	{
		GUI.QueueClick(text);
		Run(1);
	}

	// DebugTools toggles the tool windows; CommonDebugTool shows FPS, cycles and saves its modes.
	[Fact]
	public void ToolListAndCommonTool()
	{
		// The stored modes are read at start; the clicks below wrap these values back to 0.
		PlayerPrefs.SetInt("CommonDebugTool.m_testMode", 3);
		PlayerPrefs.SetInt("CommonDebugTool.m_infoMode", 4);
		GameObject go = Make("debug", typeof(DebugTools), typeof(CommonDebugTool));
		Application.levelNames = new[] { "Title", "Map" };
		Run(2);
		// Ten buttons whose labels start with DebugTool_ are drawn.
		Assert.Equal(10, GUI.DrawnTexts.Count(t => t.StartsWith("DebugTool_")));
		Assert.Contains("fps : 50", GUI.DrawnTexts);
		Assert.Contains("My Window", GUI.DrawnTexts);
		Assert.Contains(GUI.DrawnTexts, t => t.StartsWith("[Profiler Information]"));
		// Each click steps a mode and saves it at once; from the stored 3 and 4, both wrap to 0.
		Click("Frame");
		Click("Info");
		Assert.Equal(0, PlayerPrefs.GetInt("CommonDebugTool.m_testMode"));
		Assert.Equal(0, PlayerPrefs.GetInt("CommonDebugTool.m_infoMode"));
		Click("None");
		Click("Info");
		Assert.Equal(1, PlayerPrefs.GetInt("CommonDebugTool.m_testMode"));
		Assert.Contains("Scene 1", GUI.DrawnTexts);
		Assert.Contains(GUI.DrawnTexts, t => t.StartsWith("[System Information]"));
		// Clicking the FPS line turns test mode off, saved as the string False, and the mode
		// buttons disappear.
		Click("fps : 50");
		Run(1);
		Assert.Equal("False", PlayerPrefs.GetString("CommonDebugTool.m_flgTestMode"));
		Assert.DoesNotContain("Info", GUI.DrawnTexts);
		// The first toggle of a tool's button adds its window component, which draws DeleteAll; a
		// second toggle removes it.
		Click("DebugTool_Prefs");
		Run(1);
		Assert.Contains("DeleteAll", GUI.DrawnTexts);
		Click("DebugTool_Prefs");
		Assert.Null(go.GetComponent<DebugTool_Prefs>());
	}

	// Each tool window's button does its job.
	[Fact]
	public void ToolWindowsDoTheirJobs()
	{
		// The prefab carries one player entry and two stages; the instance and a player object are
		// kept across the level loads at the end.
		GameObject p = Engine.Prefab("tools");
		CharacterPlayerInfo info = new CharacterPlayerInfo { m_id = "a", m_parameters = new CharacterPlayerInfo.Parameter { m_maxLv = 5 } };
		DataTableCharacterPlayer table = p.AddComponent<DataTableCharacterPlayer>();
		table.m_info = new[] { info };
		table.m_shadowPrefab = Engine.Prefab("shadow");
		p.AddComponent<DataTableStage>().m_info = new[] { new StageInfo { m_sceneName = "S1" }, new StageInfo { m_sceneName = "S2" } };
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(p);
		UnityEngine.Object.DontDestroyOnLoad(go);
		UnityEngine.Object.DontDestroyOnLoad(Make("player", typeof(Rigidbody), typeof(CapsuleCollider), typeof(Player)));
		AmplifyMotionEffect mb = go.AddComponent<AmplifyMotionEffect>();
		// Every DebugTool subtype found in the scripts is added, so each window's buttons are on
		// screen.
		foreach (Type t in UtilEtc.GetAllSubTypesInScripts(typeof(DebugTool)))
			go.AddComponent(t);
		Make("cam", typeof(Camera)).tag = "MainCamera";
		Util.SecurePlayerPrefs.SetInt("GoldCube", 9);
		UILabelPlayerPrefs gold = Make("gold", typeof(UILabel), typeof(UILabelPlayerPrefs)).GetComponent<UILabelPlayerPrefs>();
		gold.m_key = "GoldCube";
		gold.m_type = UILabelPlayerPrefs.ValueType.Int;
		Application.levelNames = new[] { "Title", "Map" };
		Run(1);
		Assert.Equal("9", gold.GetComponent<UILabel>().text);
		// Clicks queued together are handled in the same frame, and the asserts that follow check
		// each effect.
		foreach (string s in new[] { "Reset Gold", "Scale 2", "Simple", "Enabled", "SoftEdge", "Info", "Sphere", ">" })
			GUI.QueueClick(s);
		Run(1);
		Assert.Equal("0", gold.GetComponent<UILabel>().text);
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.False(mb.enabled);
		Assert.Equal(AmplifyMotion.Quality.SoftEdge, mb.QualityLevel);
		Assert.Contains("Caching ready:True", GUI.DrawnTexts);
		Assert.Equal(1, Util.SecurePlayerPrefs.GetInt("charLv_a"));
		// Ctrl+click spawns a sphere that is expected to fly at a speed of 45.
		Input.SetKey(KeyCode.LeftControl, true);
		Input.SetMouseButton(0, true);
		Run(1);
		Input.SetMouseButton(0, false);
		Run(1);
		Assert.Equal(45f, GameObject.Find("Sphere").rigidbody.velocity.magnitude, 3);
		// Clicking this button brings the time scale back to 1.
		Click("S:2 D:0");
		Assert.Equal(1f, Time.timeScale);
		Click("DeleteAll");
		Assert.False(PlayerPrefs.HasKey("GoldCube"));
		// Scene 1 loads the second entry of levelNames, Map, and S2 loads the stage scene from the
		// table.
		Click("Scene 1");
		Assert.Equal("Map", Application.loadedLevelName);
		Click("S2");
		Assert.Equal("S2", Application.loadedLevelName);
		Assert.DoesNotContain("[Error]", Log);
	}
}

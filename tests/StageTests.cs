/*
 * Builds a world map from a stage table and a character table and checks it against saved clear
 * and lock prefs. It then follows a stage choice through the loader into the loaded scene,
 * reaching the goal and a restart. Map is shared with ShopTests, which adds its own characters.
 * Prefs keys use the stage id (clear_1 is m_info[0]), and the stage table re-reads them in
 * LoadUserData.
 */
using UnityEngine;
using Xunit;

public class StageTests : Scene
{
	internal static StageInfo[] Stages()
	{
		StageInfo[] s = new StageInfo[4];
		for (int i = 0; i < 4; i++)
			s[i] = new StageInfo { m_id = i + 1, m_name = i < 3 ? "S" + (i + 1) : "", m_sceneName = "scene" + (i + 1) };
		return s;
	}

	internal static WorldMap Map(params CharacterPlayerInfo[] chars)
	{
		// The map objects are found by these names: Player, Position, Stage with its text
		// children, and CharUI with its labels.
		Make("Cam", typeof(Camera)).tag = "MainCamera";
		Make("Stages", typeof(DataTableStage)).GetComponent<DataTableStage>().m_info = Stages();
		GameObject t = Engine.Prefab("Chars");
		t.AddComponent<DataTableCharacterPlayer>().m_info = chars;
		Object.Instantiate(t);
		Make("Player");
		GameObject pos = Make("Position");
		Child(pos, "CurText(Name)", typeof(TextMesh), typeof(LocalizedTextMesh), typeof(FollowTextUI));
		Child(pos, "CurText(Stage)", typeof(TextMesh), typeof(FollowTextUI));
		GameObject st = Engine.Prefab("Stage");
		foreach (string n in "Quad(Clear) Quad(Lock) Text(State) Text(Name) Text(Stage)".Split(' '))
			Child(st, n, typeof(TextMesh), typeof(LocalizedTextMesh));
		st.AddComponent<TweenScale>();
		st.AddComponent<WorlaMapSelect>();
		GameObject ui = Engine.Prefab("CharUI");
		foreach (string n in "Sprite(Icon) Label(Name) Label(Level)".Split(' '))
			Child(ui, n, typeof(UISprite), typeof(UILabel), typeof(UILocalizeEx));
		ui.AddComponent<CharacterSelectUI>();
		WorldMap m = Make("Map", typeof(WorldMap)).GetComponent<WorldMap>();
		m.m_stagePrefab = st;
		m.m_characterUI = ui;
		m.m_characterGrid = Make("Grid", typeof(UIGrid)).GetComponent<UIGrid>();
		m.m_updateText = Make("Update");
		m.m_stageNameLabel = Make("Label", typeof(UILabel)).GetComponent<UILabel>();
		return m;
	}

	static string Text(string obj, string child)
	{
		return Util.Node.FindChildComponent<TextMesh>(GameObject.Find(obj), child).text;
	}

	// Map from saved data, stage select, loading with progress, goal, restart and escape.
	[Fact]
	public void StagesAndWorldMap()
	{
		// Stage 1 is cleared and stage 2 unlocked. Stage 3 has no pref, so it shows as locked.
		PlayerPrefs.SetInt("clear_1", 1);
		PlayerPrefs.SetInt("lock_2", 0);
		Game.CurrentStage = 0;
		Game.IsDonate = false;
		PlayMakerFSM.BroadcastEvents.Clear();
		WorldMap map = Map(new CharacterPlayerInfo { m_id = "a", m_have = true, m_prefab = Engine.Prefab("Hero") });
		Run(1);
		Assert.True(GameObject.Find("Quad(Clear)").activeInHierarchy);
		Assert.Equal("Completed", Text("Stage1", "Text(State)"));
		Assert.Equal("Locked", Text("Stage3", "Text(State)"));
		// Stage 3 sits at x 9. The Position marker at x 6 shows the name S2, the next stage to
		// play.
		Assert.Equal(9f, GameObject.Find("Stage3").transform.position.x);
		Assert.Equal(new Vector3(6f, 5f, 0f), GameObject.Find("Position").transform.position);
		Assert.Equal("S2", Text("Position", "CurText(Name)"));
		Assert.Equal(12f, map.m_updateText.transform.position.x);
		GameObject.Find("Stage3").SendMessage("OnClick");
		// Clicking a locked stage changes nothing and broadcasts nothing.
		Assert.Equal(0, Game.CurrentStage);
		Assert.Empty(PlayMakerFSM.BroadcastEvents);
		GameObject.Find("Stage2").SendMessage("OnClick");
		Assert.Equal(2, Game.CurrentStage);
		Assert.Equal("Stage 2 S2", map.m_stageNameLabel.text);
		Assert.Equal("BUTTON/SELECT", PlayMakerFSM.BroadcastEvents[0]);

		StageLoader l = Make("Loader", typeof(StageLoader)).GetComponent<StageLoader>();
		UISlider bar = l.m_progressUI = Child(l.gameObject, "Bar", typeof(UISlider)).GetComponent<UISlider>();
		Run(1);
		l.LoadStart();
		Run(3);
		// Three frames into the load, the progress must be partway, between 0.1 and 0.9.
		Assert.InRange(bar.value, 0.1f, 0.9f);
		Run(60);
		// After 60 more frames, scene2 (stage 2's scene) is loaded, the map is gone, and the bar
		// is full with the time scale back at 1.
		Assert.Equal("scene2", Application.loadedLevelName);
		Assert.Null(Object.FindObjectOfType<WorldMap>());
		Assert.Equal(1f, bar.value);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("SCENE/LOADCOMPLETED", PlayMakerFSM.BroadcastEvents);

		Make("Stages", typeof(DataTableStage)).GetComponent<DataTableStage>().m_info = Stages();
		UILabel name = Make("Name", typeof(UILabel), typeof(UIStageNameLabel)).GetComponent<UILabel>();
		Game game = Make("Game", typeof(Game)).GetComponent<Game>();
		// The goal and the hero both sit at the origin, so they overlap as soon as physics runs.
		Make("Goal", typeof(BoxCollider), typeof(GoalTrigger)).GetComponent<BoxCollider>().isTrigger = true;
		MovingObject hero = Make("Hero", typeof(MovingObject), typeof(BoxCollider)).GetComponent<MovingObject>();
		hero.tag = "Player";
		Input.SetKey(KeyCode.Escape, true);
		Run(2);
		game.RestartStage();
		Assert.Equal("Stage 2 S2", name.text);
		// Reaching the goal blocks the hero's control.
		Assert.True(hero.m_blockControl);
		Assert.Contains("KEY/ESCAPE", PlayMakerFSM.BroadcastEvents);
		Assert.Contains("STAGE/RESTART", PlayMakerFSM.BroadcastEvents);
		DataTableStage t = Object.FindObjectOfType<DataTableStage>();
		// The reload shows that reaching stage 2's goal saved its clear and unlocked stage 3.
		t.LoadUserData();
		Assert.True(t.m_info[1].m_clear);
		Assert.False(t.m_info[2].m_lock);
	}

	// DataTableStage: last and current stage indexes; saved lock and clear states, first stage never locked.
	[Fact]
	public void StageTableRules()
	{
		DataTableStage t = Make("T", typeof(DataTableStage)).GetComponent<DataTableStage>();
		t.m_info = Stages();
		Assert.Equal(4, t.GetLastStageIndex());
		Assert.Equal(0, t.GetCurrentStageIndex());
		PlayerPrefs.SetInt("lock_1", 1);
		PlayerPrefs.SetInt("lock_3", 0);
		PlayerPrefs.SetInt("clear_1", 1);
		PlayerPrefs.SetInt("clear_2", 1);
		t.LoadUserData();
		// lock_1 is saved as 1, yet the first stage stays unlocked.
		Assert.False(t.m_info[0].m_lock);
		Assert.True(t.m_info[1].m_lock);
		Assert.False(t.m_info[2].m_lock);
		Assert.True(t.m_info[1].m_clear);
		// With clear_1 and clear_2 saved, the current stage index becomes 1.
		Assert.Equal(1, t.GetCurrentStageIndex());
		t.m_info[3].m_name = "S4";
		Assert.Equal(5, t.GetLastStageIndex());
	}
}

// The engine's part for one small stage: builds what the stage's scene would hold, holds the Move
// input toward the goal for some frames, then prints what the game's own classes computed.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	// A scene object: its fields are set while inactive, then Awake runs when it is set active, as on a scene load.
	static GameObject Make(string name, Vector3 position, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = position;
		foreach (Type t in types)
			go.AddComponent(t);
		return go;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		// The child copies the parent's layer as it is at this moment, so the parent's layer must
		// be set before Child is called, as MakeCharacterPrefab does with Char; unlike Make, the
		// child is not deactivated here.
		go.layer = parent.layer;
		foreach (Type t in types)
			go.AddComponent(t);
		return go;
	}

	static CharacterPlayerInfo.ParameterFloat Stat(float min, float max, float decimals = 0f)
	{
		// The curve is the identity from (0,0) to (1,1); decimals goes into m_decimalPow2
		// unchanged, and only m_itemDistance below passes a non-zero value (1).
		return new CharacterPlayerInfo.ParameterFloat { m_base = min, m_max = max, m_decimalPow2 = decimals, m_levelCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f) };
	}

	static GameObject MakeCharacterPrefab()
	{
		GameObject hero = Engine.Prefab("Hero");
		hero.tag = Util.Tag.Player;
		hero.layer = Util.Layer.Char;
		hero.AddComponent<Player>().m_charId = "hero";
		// GetComponent, not AddComponent, so a BattleObject must already be on the hero at this
		// point, or this line throws; its HUD is switched off.
		hero.GetComponent<BattleObject>().m_hud = new BattleObject.HUD { m_useHUD = false };
		hero.AddComponent<CharacterControlNormal>();
		hero.AddComponent<Animator>();
		CapsuleCollider body = hero.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0f, 1f, 0f);
		body.radius = 0.4f;
		// Two ground checkers, 0.2 in front of and behind the hero's origin and 0.03 above it.
		foreach (Vector3 foot in new Vector3[] { new Vector3(0f, 0.03f, 0.2f), new Vector3(0f, 0.03f, -0.2f) })
			Child(hero, "GroundChecker", foot, typeof(GroundChecker));
		// The item gatherer is a trigger sphere at height 1, inside the capsule whose centre is
		// also at height 1.
		GameObject gather = Child(hero, "ItemGather", new Vector3(0f, 1f, 0f), typeof(SphereCollider), typeof(ItemGather));
		gather.GetComponent<SphereCollider>().isTrigger = true;
		return hero;
	}

	static void Main()
	{
		// Set before the first PlayerPrefs call; DeleteAll then clears earlier saves, so the
		// GoldCube count printed before the run reads the default 0.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "example-prefs.txt"));
		PlayerPrefs.DeleteAll();
		Console.WriteLine("Start: one stage, a gold cube on the way to the goal.");

		// Prefabs: the character, its shadow, the gold cube.
		GameObject shadow = Engine.Prefab("Shadow");
		// The shadow prefab carries only a Projector and reaches the game through
		// table.m_shadowPrefab.
		shadow.AddComponent<Projector>();
		GameObject cubePrefab = Engine.Prefab("GoldCube");
		// Tagged Item with a trigger sphere; the scene never places this prefab itself, only the
		// dummy's m_goldCube refers to it.
		cubePrefab.tag = Util.Tag.Item;
		cubePrefab.AddComponent<MeshRenderer>();
		cubePrefab.AddComponent<SphereCollider>().isTrigger = true;
		cubePrefab.AddComponent<GoldCube>();

		// The scene.
		GameObject common = Make("CommonSystem", Vector3.zero, typeof(CommonSystem));
		GameObject input = Make("GameInput", Vector3.zero, typeof(GameInput), typeof(VirtualPad));
		VirtualPad pad = input.GetComponent<VirtualPad>();
		// Set while the object is still inactive, so the pad's Awake already sees these values.
		pad.m_syncUnityInput = true;
		pad.m_visibleGui = false;
		// The camera sits 5 up and 8 back, tilted 30 degrees down along +z, so forward on the
		// stick points toward the dummy and the goal.
		GameObject cam = Make("Main Camera", new Vector3(0f, 5f, -8f), typeof(Camera));
		cam.tag = Util.Tag.MainCamera;
		cam.transform.rotation = Quaternion.Euler(30f, 0f, 0f);

		GameObject stages = Make("DataTableStage", Vector3.zero, typeof(DataTableStage));
		// Ids 1 and 2 are the ones read back at the end: stage 1's clear flag and stage 2's lock
		// flag.
		stages.GetComponent<DataTableStage>().m_info = new StageInfo[]
		{
			new StageInfo { m_id = 1, m_name = "Stage1", m_sceneName = "Stage1" },
			new StageInfo { m_id = 2, m_name = "Stage2", m_sceneName = "Stage2" },
		};
		GameObject chars = Make("DataTableCharacterPlayer", Vector3.zero, typeof(DataTableCharacterPlayer));
		DataTableCharacterPlayer table = chars.GetComponent<DataTableCharacterPlayer>();
		table.m_shadowPrefab = shadow;
		table.m_info = new CharacterPlayerInfo[]
		{
			new CharacterPlayerInfo
			{
				// The only character, with m_have true and index 0.
				m_id = "hero", m_index = 0, m_prefab = MakeCharacterPrefab(), m_have = true,
				m_parameters = new CharacterPlayerInfo.Parameter
				{
					m_maxLv = 10, m_hp = Stat(100f, 500f), m_atk = Stat(10f, 50f), m_moveSpeed = Stat(30f, 40f),
					m_turnSpeed = Stat(50f, 60f), m_jumpPower = Stat(20f, 25f), m_slopeAngle = Stat(40f, 50f),
					m_goldBonus = Stat(2f, 10f), m_itemDistance = Stat(1.5f, 3f, 1f), m_upgradeCost = Stat(100f, 1000f),
					m_action = new string[0],
				},
			},
		};

		GameObject floor = Make("Floor", new Vector3(0f, -0.5f, 0f), typeof(BoxCollider));
		// Centre at y -0.5 and height 1 put the top face at y 0; 40 deep spans z -20 to 20, past
		// the goal at z 8.
		floor.GetComponent<BoxCollider>().size = new Vector3(20f, 1f, 40f);
		GameObject start = Make("CharacterStartPosition", Vector3.zero, typeof(CharacterStartPosition));
		// The gold cube dummy stands at z 4, halfway along the straight line from the start at z 0
		// to the goal at z 8.
		GameObject dummy = Make("GoldCubeDummy", new Vector3(0f, 1f, 4f), typeof(MeshRenderer), typeof(GoldCubeDummy));
		dummy.GetComponent<GoldCubeDummy>().m_goldCube = cubePrefab;
		GameObject goal = Make("Goal", new Vector3(0f, 1f, 8f), typeof(BoxCollider), typeof(GoalTrigger));
		goal.GetComponent<BoxCollider>().isTrigger = true;
		// The goal trigger spans x -2 to 2, y 0 to 2 and z 7.5 to 8.5.
		goal.GetComponent<BoxCollider>().size = new Vector3(4f, 2f, 1f);

		// The scene is loaded: everything wakes up, and the stage being played is set.
		foreach (GameObject go in new GameObject[] { common, input, cam, stages, chars, floor, start, dummy, goal })
			go.SetActive(true);
		// The stage is set after everything is active and before the first frame runs.
		Game.CurrentStage = 1;
		Engine.Frame(0.02f);

		Player player = Player.CurrentPlayer;
		Console.WriteLine("Player {0} spawned at {1}: move speed {2}, gold bonus {3}", player.m_charId, player.transform.position, player.m_mov, player.m_goldBonus);
		Console.WriteLine("GoldCube count before: {0}", Util.SecurePlayerPrefs.GetInt("GoldCube", 0));

		// Hold the stick forward (away from the camera, toward the goal).
		Input.SetAxis("Vertical", 1f);
		// 300 frames of 0.02 s hold the stick for 6 simulated seconds.
		for (int i = 0; i < 300; i++)
			Engine.Frame(0.02f);
		// One frame with the stick released before the results are read.
		Input.SetAxis("Vertical", 0f);
		Engine.Frame(0.02f);

		DataTableStage stageTable = DataTableStage.Instance;
		// Reloaded before m_clear and m_lock are read, so the printed flags are read after the
		// reload, not the values set when the table was built.
		stageTable.LoadUserData();
		Console.WriteLine("Player position: {0}", player.transform.position);
		Console.WriteLine("GoldCube count: {0}", Util.SecurePlayerPrefs.GetInt("GoldCube", 0));
		Console.WriteLine("Stage 1 cleared: {0}", stageTable.GetStageInfo(1).m_clear);
		Console.WriteLine("Stage 2 unlocked: {0}", !stageTable.GetStageInfo(2).m_lock);
	}
}

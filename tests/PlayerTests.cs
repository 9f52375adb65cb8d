/*
 * Spawns the saved player character from a data table of two characters and checks that its stats,
 * its gather reach and the gold-cube pickup follow the character's saved level. Setup builds
 * everything first: prefs, the table prefab, a start point, and one frame to spawn. SpawnAndStats
 * then swaps characters with a test key and resets position with R. GoldCubes checks that only a
 * cube inside the gather sphere is collected into the saved count.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
	// A stat from b to m over the levels (linear unless c is given), cut to d decimals.
	internal static CharacterPlayerInfo.ParameterFloat P(float b, float m, float d = 0f, AnimationCurve c = null)
	{
		// With no curve given, the stat rises evenly with the level fraction. At level 5 of 10 the
		// fraction is 0.5, so P(100, 500) gives 300.
		return new CharacterPlayerInfo.ParameterFloat { m_base = b, m_max = m, m_decimalPow2 = d, m_levelCurve = c ?? AnimationCurve.Linear(0f, 0f, 1f, 1f) };
	}

	static CharacterPlayerInfo Info(string id, int index, KeyCode key)
	{
		// Builds the character prefab: a trigger sphere child carrying ItemGather, a capsule
		// collider on the body, and a Player tagged with the id.
		GameObject prefab = Engine.Prefab(id);
		GameObject gather = new GameObject("gather");
		gather.transform.parent = prefab.transform;
		gather.AddComponent<SphereCollider>().isTrigger = true;
		gather.AddComponent<ItemGather>();
		prefab.AddComponent<CapsuleCollider>();
		prefab.AddComponent<Player>().m_charId = id;
		// Worked at level 5 of m_maxLv 10, these give hp 300, atk 20, move 2, turn 100, jump 10,
		// slope 40 and gold bonus 5. Item distance goes from 1 to 2 with one decimal, so it is
		// 1.5.
		CharacterPlayerInfo.Parameter p = new CharacterPlayerInfo.Parameter { m_maxLv = 10, m_hp = P(100f, 500f), m_atk = P(10f, 30f), m_moveSpeed = P(1f, 3f), m_turnSpeed = P(50f, 150f), m_jumpPower = P(5f, 15f), m_slopeAngle = P(30f, 50f), m_goldBonus = P(0f, 10f), m_itemDistance = P(1f, 2f, 1f), m_upgradeCost = P(0f, 0f), m_action = new[] { "Punch", "Kick" } };
		return new CharacterPlayerInfo { m_id = id, m_index = index, m_testKey = key, m_prefab = prefab, m_parameters = p };
	}

	internal static void Setup()
	{
		// Level 5 is saved only for "b", so "a" spawns at level 0. CurrentCharacter 1 is b's
		// m_index.
		Util.SecurePlayerPrefs.SetInt("charLv_b", 5);
		PlayerPrefs.SetInt("CurrentCharacter", 1);
		GameObject t = Engine.Prefab("table");
		DataTableCharacterPlayer table = t.AddComponent<DataTableCharacterPlayer>();
		table.m_shadowPrefab = Engine.Prefab("shadow");
		table.m_info = new[] { Info("a", 0, KeyCode.Alpha1), Info("b", 1, KeyCode.Alpha2) };
		Object.Instantiate(t);
		// AtStart compares only x and z, against this (3, 4).
		Make("start", typeof(CharacterStartPosition)).transform.position = new Vector3(3f, 0f, 4f);
		Run(1);
	}

	static void AtStart(Player p)
	{
		Assert.Equal(new Vector2(3f, 4f), new Vector2(p.transform.position.x, p.transform.position.z));
	}

	// Spawn of the current character with its level's stats, test-key swap saved, R puts it back.
	[Fact]
	public void SpawnAndStats()
	{
		Setup();
		Player p = Object.FindObjectOfType<Player>();
		Assert.Equal("b", p.m_charId);
		AtStart(p);
		BattleSystem.CharacterInfo info = p.GetComponent<BattleObject>().m_info;
		Assert.Equal(new[] { 300f, 20f }, new[] { info.m_hp.value, info.m_atk.value });
		MovingData d = p.GetComponent<MovingObject>().m_data;
		Assert.Equal(new[] { 2f, 100f, 10f, 40f }, new[] { d.m_moveSpeed, d.m_turnSpeed, d.m_jumpPower, d.m_slopeLimit });
		// The gather sphere's radius takes the 1.5 item distance at level 5.
		Assert.Equal(1.5f, p.GetComponentInChildren<SphereCollider>().radius);
		Input.SetKey(KeyCode.Alpha1, true);
		Run(1);
		Player a = Object.FindObjectOfType<Player>();
		// A destroyed Unity object compares equal to null, so this shows the old player was
		// replaced rather than changed.
		Assert.True(p == null && a.m_charId == "a" && Player.CurrentPlayer == a);
		// "a" has no saved level, so its hp is the base 100.
		Assert.Equal(100f, a.GetComponent<BattleObject>().m_info.m_hp.value);
		// The swap is saved as a's m_index, 0.
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentCharacter", -1));
		a.transform.position = new Vector3(20f, 0f, 0f);
		Input.SetKey(KeyCode.R, true);
		Run(1);
		AtStart(a);
		Assert.DoesNotContain("[Error]", Log);
	}

	// Cubes wait at their dummies; one in the gatherer's reach flies in and adds 1 + bonus 5 to the saved count.
	[Fact]
	public void GoldCubes()
	{
		// Expected total: 10 saved + 1 per cube + b's level-5 bonus 5 = 16.
		Util.SecurePlayerPrefs.SetInt("GoldCube", 10);
		UILabel label = Make("GoldCubeLabel", typeof(UILabel)).GetComponent<UILabel>();
		Setup();
		GameObject cube = Engine.Prefab("cube");
		cube.tag = "Item";
		cube.AddComponent<BoxCollider>().isTrigger = true;
		cube.AddComponent<GoldCube>();
		GameObject dummy = Engine.Prefab("dummy");
		dummy.AddComponent<MeshRenderer>();
		dummy.AddComponent<GoldCubeDummy>().m_goldCube = cube;
		// This dummy is 1 unit from the start at z 4, inside the 1.5 reach. The one at z 30 is 26
		// units away and must stay.
		Object.Instantiate(dummy, new Vector3(3f, 0f, 5f), Quaternion.identity);
		Object.Instantiate(dummy, new Vector3(3f, 0f, 30f), Quaternion.identity);
		Assert.Equal(2, Object.FindObjectsOfType<GoldCube>().Length);
		// 30 frames of 0.02 s give the near cube 0.6 s to fly in.
		Run(30);
		GoldCube[] left = Object.FindObjectsOfType<GoldCube>();
		Assert.Single(left);
		Assert.Equal(new Vector3(3f, 0f, 30f), left[0].transform.position);
		Assert.Equal(16, Util.SecurePlayerPrefs.GetInt("GoldCube", 0));
		Assert.Equal("16", label.text);
		Assert.DoesNotContain("[Error]", Log);
	}
}

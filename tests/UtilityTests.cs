/*
 * Tests the helper libraries directly, without a spawned player: hashing, file writes, hierarchy
 * search and activation, reflection, secure prefs, level curves, serialization round trips and
 * change notifications. The secure-prefs tests depend on the keys that Scene sets: changing them
 * makes stored values unreadable. P comes from PlayerTests, so curve values here follow the same
 * base, max and decimals rules. Temporary files go in a per-process folder under the temp path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static PlayerTests;

public class UtilityTests : Scene
{
	static readonly string s_dir = Path.Combine(Path.GetTempPath(), "utiltest-" + Environment.ProcessId);

	// Hashes, files, node helpers (inactive children only when asked), reflection, and secure prefs read back after a reload from the file.
	[Fact]
	public void UtilityLibrary()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", RensaVexUtil.MD5HashString("abc"));
		// The int form is the first four digest bytes read big-endian: 0x90015098.
		Assert.Equal(unchecked((int)0x90015098), RensaVexUtil.MD5HashInt("abc"));
		string file = Path.Combine(s_dir, "sub", "f.bin");
		// CreateFile also creates the missing "sub" folder.
		RensaVexUtil.CreateFile(file, new byte[] { 1, 2, 3 });
		Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(file));
		GameObject root = Make("root", typeof(BattleObject));
		GameObject deep = Child(Child(root, "a"), "deep");
		deep.layer = 9;
		GameObject added = RensaVexUtil.AddChild(deep);
		Assert.Same(deep, RensaVexUtil.FindChild(root, "deep"));
		// AddChild gives the new child its parent's layer, 9.
		Assert.Equal(9, added.layer);
		Assert.Same(root.GetComponent<BattleObject>(), RensaVexUtil.FindComponentInParents<BattleObject>(added));
		UtilOld.SetActiveToggleChild(root);
		Assert.False(deep.activeInHierarchy);
		RensaVexUtil.SetActive(root, true);
		Assert.True(added.activeInHierarchy);
		SphereCollider hidden = deep.AddComponent<SphereCollider>();
		deep.SetActive(false);
		Assert.Null(RensaVexUtil.FindComponent<SphereCollider>("root"));
		// Once deep is inactive, the component is found only when inactive objects are included.
		Assert.Same(hidden, RensaVexUtil.FindComponent<SphereCollider>("root", true));
		Assert.Contains("m_moveSpeed", Util.Reflection.GetPublicFieldName(typeof(MovingData)));
		Assert.Contains(typeof(float), Util.Reflection.GetPublicFieldType(typeof(MovingData)));
		Assert.Equal(30f, Util.Reflection.GetField(new MovingData(), "m_moveSpeed"));
		Util.SecurePlayerPrefs.SetInt("GoldCube", 42);
		PlayerPrefs.Save();
		string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		// Pointing the prefs file at another file shows the default 0. Pointing it back reads 42
		// from the saved file.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		Assert.Equal(0, Util.SecurePlayerPrefs.GetInt("GoldCube"));
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", path);
		Assert.Equal(42, Util.SecurePlayerPrefs.GetInt("GoldCube"));
	}

	// Rule: a secure value edited in PlayerPrefs behind its back, or set without a check, reads as the default.
	[Fact]
	public void SecurePrefsRefuseEdits()
	{
		Util.SecurePlayerPrefs.SetInt("GoldCube", 50);
		Util.SecurePlayerPrefs.SetBool("char_a", false);
		PlayerPrefs.SetInt("GoldCube", 9999);
		PlayerPrefs.SetInt("char_a", 1);
		PlayerPrefs.SetString("name", "x");
		// Values written straight to PlayerPrefs fail the check, so each read returns the default
		// passed in, or "" for a string never set securely.
		Assert.Equal(3, Util.SecurePlayerPrefs.GetInt("GoldCube", 3));
		Assert.False(Util.SecurePlayerPrefs.GetBool("char_a", false));
		Assert.Equal("", Util.SecurePlayerPrefs.GetString("name"));
		Util.SecurePlayerPrefs.SetInt("GoldCube", 50);
		// A value saved under the old keys reads as the default once the keys change.
		Util.SecurePlayerPrefs.keys = new[] { "other" };
		Assert.Equal(0, Util.SecurePlayerPrefs.GetInt("GoldCube"));
	}

	// Rule: level curves blend base to max over 0..maxLevel (clamped), rounded to the decimals or to whole numbers.
	[Fact]
	public void LevelCurves()
	{
		// 1 + (2 - 1) × 1/3 = 1.333, cut to 2 decimals gives 1.33, and to 0 decimals gives 1.
		Assert.Equal(1.33f, P(1f, 2f, 2f).GetValue(1, 3));
		Assert.Equal(1f, P(1f, 2f, 0f).GetValue(1, 3));
		// Levels above max or below zero are clamped, to 2 and to 1.
		Assert.Equal(2f, P(1f, 2f, 2f).GetValue(20, 3));
		Assert.Equal(1f, P(1f, 2f, 2f).GetValue(-5, 3));
		// 10 × 2/3 = 6.67, and the int form rounds it to 7.
		Assert.Equal(7, P(0f, 10f, 2f).GetValueInt(2, 3));
		// The curve's value 2 at fraction 1 doubles the span: 0 + 10 × 2 = 20.
		Assert.Equal(20f, P(0f, 10f, 0f, AnimationCurve.Linear(0f, 0f, 1f, 2f)).GetValue(3, 3));
		// At level 5 of 10 the curve already reaches 1, so the stat is at its max of 10.
		Assert.Equal(10f, P(0f, 10f, 0f, new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 1f))).GetValue(5, 10));
		CharacterPlayerInfo info = new CharacterPlayerInfo { m_level = 1, m_parameters = new CharacterPlayerInfo.Parameter { m_maxLv = 3, m_hp = P(0f, 10f, 2f), m_itemDistance = P(1f, 2f, 2f) } };
		// HP comes out whole (3.33 gives 3) while ItemDistance keeps 1.33, though both ask for 2
		// decimals.
		Assert.Equal(new[] { 3f, 1.33f }, new[] { info.HP, info.ItemDistance });
		info.m_level = 2;
		Assert.Equal(7f, info.HP);
	}

	// Rule: encoding, XML and deep copies give back what went in; a missing or broken XML file gives null; a failed XML write throws and leaves the file as it was.
	[Fact]
	public void RoundTrips()
	{
		Assert.Equal("héllo +~\n", RensaVexUtil.EncodingBytes(RensaVexUtil.EncodingString("héllo +~\n")));
		Directory.CreateDirectory(s_dir);
		string file = Path.Combine(s_dir, "g.xml");
		RensaVexUtil.SerializeObject(new Parameters.Ganeric<int> { m_value = 5, m_max = 9 }, file);
		Parameters.Ganeric<int> g = RensaVexUtil.DeserializeObject<Parameters.Ganeric<int>>(file);
		Assert.Equal(new[] { 5, 9 }, new[] { g.m_value, g.m_max });
		// XmlSerializer cannot serialize a Hashtable. The failed write leaves the earlier file,
		// still reading 5.
		Assert.ThrowsAny<Exception>(() => RensaVexUtil.SerializeObject(new System.Collections.Hashtable(), file));
		Assert.Equal(5, RensaVexUtil.DeserializeObject<Parameters.Ganeric<int>>(file).m_value);
		File.WriteAllText(file, "<Ganeric");
		Assert.Null(RensaVexUtil.DeserializeObject<Parameters.Ganeric<int>>(file));
		Assert.Null(RensaVexUtil.DeserializeObject<Parameters.Ganeric<int>>(file + "x"));
		CharacterPlayerInfo.Parameter p = new CharacterPlayerInfo.Parameter { m_maxLv = 4, m_hp = new CharacterPlayerInfo.ParameterFloat { m_max = 8f }, m_action = new[] { "Jump" } };
		CharacterPlayerInfo.Parameter c = (CharacterPlayerInfo.Parameter)RensaVexUtil.DeepCopy(p);
		// The copy holds new objects for the nested parameter and the array, with equal contents.
		Assert.True(c.m_hp != p.m_hp && c.m_action != p.m_action);
		Assert.Equal(new[] { 4f, 8f }, new[] { c.m_maxLv, c.m_hp.m_max });
		Assert.Equal(p.m_action, c.m_action);
	}

	// Rule: listeners hear real changes only; Ganeric's bCall calls every listener, FloatParameter's only the new one.
	[Fact]
	public void ChangeNotifications()
	{
		List<string> got = new List<string>();
		Parameters.Ganeric<int> g = new Parameters.Ganeric<int>();
		Parameters.Ganeric<int>.ChangedNotify n = (v, t) => got.Add(t + "=" + v.Value);
		// Passing true calls the new listener at once with "All". Setting Value to 0 again is no
		// change, so nothing is sent.
		g.AddDelegate(n, true);
		g.Value = 0;
		g.Value = 3;
		g.Max = 3;
		// Writing the field directly sends nothing. The next AddDelegate with true calls both
		// listeners, and n sees 5.
		g.m_value = 5;
		g.AddDelegate((v, t) => got.Add("2nd " + t), true);
		g.RemoveDelegate(n);
		g.Recovery = 1;
		Assert.Equal(new[] { "All=0", "Value=3", "Max=3", "All=5", "2nd All", "2nd Recovery" }, got);
		List<float> fs = new List<float>();
		BattleSystem.FloatParameter f = new BattleSystem.FloatParameter();
		f.SetDefaultValue(10f);
		BattleSystem.ChangedNotifyDelegate d = v => fs.Add(v);
		f.AddDelegate(d, true);
		f.Value = 10f;
		f.Value = 4f;
		// SetDefaultValue(7) sends nothing to d. The listener added next with true gets 7, and
		// only that listener does.
		f.SetDefaultValue(7f);
		f.AddDelegate(v => fs.Add(-v), true);
		f.RemoveDelegate(d);
		f.Value = 1f;
		Assert.Equal(new[] { 10f, 4f, -7f, -1f }, fs);
	}
}

/*
 * Battle tests. Fighter builds the standard combatant shared with AiTests.
 * AttackDamagesNearestEnemy drives whole attacks through messages and checks hp, animator state,
 * sounds, effects, broadcasts and HUD text. CalcDamageRules calls BattleSystem.Util.CalcDamage
 * directly on bare CharacterInfo values.
 */
using System;
using System.Linq;
using BattleSystem;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class BattleTests : Scene
{
	/// <summary>
	/// The fighter has a capsule, a rigidbody without gravity, hp 10, atk 3 and one hit collider of
	/// radius 0.5 with a damage scale of 2. Hits therefore take 3 × 2 = 6. Its only reaction entry
	/// maps DieAni to the animation "die". The more parameter adds extra components before setup.
	/// </summary>
	internal static BattleObject Fighter(string name, float x, float z, int team, params Type[] more)
	{
		GameObject go = Make(name, typeof(Animator), typeof(EventSounds), typeof(Rigidbody), typeof(CapsuleCollider), typeof(BattleObject));
		foreach (Type t in more)
			go.AddComponent(t);
		go.transform.position = new Vector3(x, 0f, z);
		go.rigidbody.useGravity = false;
		BattleObject b = go.GetComponent<BattleObject>();
		b.m_reactionList = new[] { new BattleObject.Reaction { type = ResultReactAniType.DieAni, m_aniName = new[] { "die" } } };
		// The team is written both to the info and to the BattleObject.
		b.m_info.m_teamId = b.m_team = team;
		b.m_info.m_hp.SetDefaultValue(10f);
		b.m_info.m_atk.SetDefaultValue(3f);
		HitColliderData d = go.AddComponent<HitColliderData>();
		d.m_characterObject = go;
		d.m_data = new[] { new HitColliderInfo { m_transform = go.transform, m_radius = 0.5f, m_damageScale = 2f, m_hitReaction = "hit", m_hitSound = "slap" } };
		return b;
	}

	static bool Is(Component c, string state)
	{
		return c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
	}

	// Attacks hit the nearest living enemy collider (atk x power), react, push, show damage; a kill sends PLAYER/DIE; same team takes none.
	[Fact]
	public void AttackDamagesNearestEnemy()
	{
		PlayMakerFSM.BroadcastEvents.Clear();
		MasterAudio.Played.Clear();
		Make("root", typeof(HUDRoot));
		GameObject txt = Engine.Prefab("txt");
		txt.AddComponent<HUDText>();
		BattleObject a = Fighter("a", 0f, 0f, 1);
		BattleObject p = Fighter("p", 0f, 1.5f, 2, typeof(Player));
		BattleObject far = Fighter("far", 0f, 2.2f, 1);
		Child(p.gameObject, "shadow", typeof(Projector));
		p.m_hud.m_hudTextPrefab = txt;
		p.m_hud.m_target = p.gameObject;
		p.GetComponent<HitColliderData>().m_data[0].m_hitFx = Engine.Prefab("fx");
		UILabel label = Make("hp", typeof(UILabel), typeof(UILablePlayerStatus)).GetComponent<UILabel>();
		label.GetComponent<UILablePlayerStatus>().m_type = UILablePlayerStatus.StatusInfo.HP;
		BattleObject j = Fighter("j", 10f, 0f, 1, typeof(MovingObject), typeof(JumpAttack)), v = Fighter("v", 10f, 0f, 2);
		// j falls onto v, which is on the other team. After one frame, v is at 10 - 6 = 4 and j
		// bounces up at 20.
		j.transform.position = new Vector3(10f, 1.2f, 0f);
		j.rigidbody.velocity = Vector3.down;
		CharacterBase cb = Make("cb", typeof(Animator), typeof(CharacterBase)).GetComponent<CharacterBase>();
		CharHUD ch = Make("ch", typeof(CharHUD)).GetComponent<CharHUD>();
		ch.m_prefab = txt;
		Run(1);
		Assert.Equal("HP: 10/10", label.text);
		Assert.Equal(20f, j.rigidbody.velocity.y);
		Assert.Equal(4f, v.m_info.m_hp.value);
		a.SendMessage("Event_Attack");
		// p, at 1.5, is the nearest enemy and drops from 10 to 4. far is on a's own team and stays
		// at 10.
		Assert.Equal(new[] { 4f, 10f }, new[] { p.m_info.m_hp.value, far.m_info.m_hp.value });
		Assert.Equal("HP: 4/10", label.text);
		Assert.True(Is(p, "hit"));
		Assert.Contains(MasterAudio.Played, s => s.group == "slap");
		Assert.NotNull(GameObject.Find("fx(Clone)"));
		// No broadcast is sent while p lives.
		Assert.Empty(PlayMakerFSM.BroadcastEvents);
		a.SendMessage("Event_Attack");
		// The second hit of 6 against hp 4 kills p, and the label stops at 0. Because p carries
		// Player, the kill broadcasts PLAYER/DIE.
		Assert.Equal("HP: 0/10", label.text);
		Assert.True(Is(p, "die"));
		Assert.Equal(new[] { "PLAYER/DIE" }, PlayMakerFSM.BroadcastEvents);
		// With p dead, the only other fighter in reach is a teammate, so this attack changes
		// nothing.
		a.SendMessage("Event_Attack");
		Assert.Equal(10f, far.m_info.m_hp.value);
		Assert.False(Is(far, "hit"));
		Run(1);
		// p, at +z from a, has been pushed along +z at 20.
		Assert.Equal(new[] { 20f, 10f }, new[] { p.rigidbody.velocity.z, far.rigidbody.velocity.z });
		cb.SendMessage("OnHit", new AttackInfo { m_attacker = a.m_info, m_power = 4f });
		Assert.Equal(0f, cb.m_info.m_hp.value);
		// CharacterBase plays "death", unlike the "die" that Fighter's reaction entry maps.
		Assert.True(Is(cb, "death"));
		ch.AddDamage(7);
		// Two "-6" texts come from the two 6-point hits in this test, and "7" comes from
		// AddDamage(7). Sorting makes the check independent of creation order.
		Assert.Equal(new[] { "-6", "-6", "7" }, UnityEngine.Object.FindObjectsOfType<HUDText>().SelectMany(h => h.entries).Select(e => e.text.ToString()).OrderBy(s => s));
	}

	// CalcDamage rules: a dead defender, same team, a kill, each physical attribute, the push direction.
	[Fact]
	public void CalcDamageRules()
	{
		int calls = 0;
		// The attacker is on team 1 with atk 4 and hp 7.
		CharacterInfo a = new CharacterInfo { m_teamId = 1 };
		a.m_atk.value = 4f;
		a.m_hp.value = 7f;
		Func<int, float, PhysicalAttrType, Vector3, float, DamageResultValue> hit = (team, hp, attr, dir, push) =>
		{
			CharacterInfo d = new CharacterInfo { m_teamId = team };
			d.m_hp.value = hp;
			// The result callback counts its calls and returns true.
			DamageResult r = BattleSystem.Util.CalcDamage(new AttackInfo { m_attacker = a, m_physicalAttr = attr, m_attackDir = dir, m_pushPower = push, m_resultCallback = x => ++calls > 0 }, d);
			// A null result must come exactly when the defender is already at hp 0 or below.
			Assert.Equal(hp <= 0f, r == null);
			// Against another team, the attacker's reported hp must stay 7.
			Assert.True(r == null || team == 1 || r.m_attacker.m_restultHp == 7f);
			return r == null ? null : r.m_defender;
		};
		DamageResultValue v = hit(2, 10f, PhysicalAttrType.Normal, new Vector3(3f, 4f, 4f), 5f);
		// Damage equals atk 4, so hp goes from 10 to 6 and push power 5 is kept. The direction (3,
		// 4, 4) loses its y to become (3, 0, 4), which normalizes to (0.6, 0, 0.8).
		Assert.Equal(new[] { 4f, 6f, 5f }, new[] { v.m_damageAmount, v.m_restultHp, v.m_pushPower });
		Assert.True(v.m_pushDir == new Vector3(0.6f, 0f, 0.8f));
		Assert.Equal(ResultReactAniType.NormalHitAni, v.m_reaction);
		Assert.True(v.m_hitSound == ResultHitSoundType.Default && v.m_hitFx == ResultHitFxType.Default && calls == 1);
		Assert.Equal(new[] { ResultReactAniType.None, ResultReactAniType.StrongHitAni, ResultReactAniType.PushHitAni, ResultReactAniType.FlyHitAni },
			new[] { PhysicalAttrType.None, PhysicalAttrType.Strong, PhysicalAttrType.Push, PhysicalAttrType.Fly }.Select(t => hit(2, 10f, t, Vector3.forward, 0f).m_reaction));
		v = hit(2, 10f, PhysicalAttrType.Normal, Vector3.up, 5f);
		// A straight-up direction flattens to nothing, so the push direction is zero while its
		// power stays 5.
		Assert.True(v.m_pushDir == Vector3.zero && v.m_pushPower == 5f);
		// With push power 0, even a level direction gives no push direction.
		Assert.True(hit(2, 10f, PhysicalAttrType.Normal, Vector3.forward, 0f).m_pushDir == Vector3.zero);
		foreach (float hp in new[] { 4f, 3f })
		{
			v = hit(2, hp, PhysicalAttrType.Normal, Vector3.forward, 0f);
			// Both hp 4 and hp 3 die at 0, and the damage is still reported as the full 4.
			Assert.True(v.m_reaction == ResultReactAniType.DieAni && v.m_restultHp == 0f && v.m_damageAmount == 4f);
		}
		calls = 0;
		// On the same team, no damage, reaction, sound or effect is given, but the push and a
		// callback still are.
		v = hit(1, 10f, PhysicalAttrType.Strong, Vector3.right, 5f);
		Assert.Equal(new[] { 0f, 10f, 5f }, new[] { v.m_damageAmount, v.m_restultHp, v.m_pushPower });
		Assert.True(v.m_pushDir == Vector3.right && v.m_reaction == ResultReactAniType.None && v.m_hitSound == ResultHitSoundType.None && v.m_hitFx == ResultHitFxType.None && calls == 1);
		// A dead defender gives no result and no callback, so calls stays at 1.
		Assert.Null(hit(2, 0f, PhysicalAttrType.Normal, Vector3.forward, 5f));
		Assert.Equal(1, calls);
	}
}

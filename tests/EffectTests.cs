/*
 * Builds effect prefabs at run time, wires them into a fighter's EventFX list, and checks what
 * Event_FX spawns. It also checks how the projectile and its collision effect play out against a
 * second fighter, and when timed helpers fire their events and destroy themselves. Timing checks
 * count frames of 0.02 seconds.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class EffectTests : Scene
{
	// FX events spawn their effects; a projectile flies, damages and leaves its effect; timed effects fire their events and go away.
	[Fact]
	public void EffectsAndProjectile()
	{
		MasterAudio.Played.Clear();
		GameObject boom = Engine.Prefab("boom"), bolt = Engine.Prefab("bolt");
		boom.AddComponent<FxSpwan>().m_deleteTime = 0.3f;
		bolt.AddComponent<Rigidbody>().useGravity = false;
		ProjectileBase pb = bolt.AddComponent<ProjectileBase>();
		pb.m_projectilePrefab = Engine.Prefab("ball");
		pb.m_collisionPrefab = boom;
		pb.m_velocity = Vector3.forward * 10f;
		BattleObject s = BattleTests.Fighter("s", 0f, 0f, 1, typeof(EventFX)), t = BattleTests.Fighter("t", 3f, 0f, 2);
		s.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Transform hand = Child(s.gameObject, "hand").transform;
		hand.localPosition = Vector3.up;
		s.GetComponent<EventFX>().m_fxList = new[]
		{
			new EventFX.EventFXData { m_name = "slash", m_fxPrefab = Engine.Prefab("spark"), m_targetTransform = hand, m_attach = true, m_useLocalPosition = true, m_localPosition = Vector3.forward, m_soundName = "swish" },
			new EventFX.EventFXData { m_name = "shot", m_fxPrefab = bolt, m_isProjectile = true, m_applyRotation = true },
		};
		Run(1);
		s.SendMessage("Event_FX", "slash");
		GameObject spark = GameObject.Find("spark(Clone)");
		Assert.Equal(hand, spark.transform.parent);
		// Facing +x with the hand one unit up, the spark's local forward offset of 1 puts it at
		// (1, 1, 0) in world space.
		Assert.True(spark.transform.position == new Vector3(1f, 1f, 0f));
		Assert.Contains(MasterAudio.Played, p => p.group == "swish");
		s.SendMessage("Event_FX", "shot");
		Run(5);
		// After 5 frames the bolt has covered 1 unit at 10 per second and has not yet reached t at
		// x = 3; 10 frames later it has hit, and t's hp has dropped from 10 to 4.
		Assert.Equal(10f, t.m_info.m_hp.value);
		Run(10);
		Assert.Equal(4f, t.m_info.m_hp.value);
		Assert.Null(GameObject.Find("bolt(Clone)"));
		Assert.InRange(GameObject.Find("boom(Clone)").transform.position.x, 1f, 2f);
		TweenScale tw = Make("tw", typeof(TweenScale)).GetComponent<TweenScale>();
		tw.enabled = false;
		ParticleHelper ph = Make("ph", typeof(ParticleHelper), typeof(DestroyDelegate)).GetComponent<ParticleHelper>();
		// The event is due at 0.1 s (frame 5) and destruction at 0.3 s (frame 15). After 4 frames
		// it is too early, after 8 the tween has fired, and after 18 the helper, the dust and the
		// boom are destroyed and the destroy callback has run.
		ph.m_eventTime = 0.1f;
		ph.m_destroyTime = 0.3f;
		ph.m_eventDelegate.Add(new EventDelegate(tw, "PlayForward"));
		bool told = false;
		ph.GetComponent<DestroyDelegate>().Set(() => told = true);
		Make("dust", typeof(ParticleSystem), typeof(MA_DestroyFinishedParticle)).GetComponent<ParticleSystem>().duration = 0.3f;
		Run(4);
		Assert.False(tw.enabled);
		Run(4);
		Assert.True(tw.enabled && ph && GameObject.Find("dust") && !told);
		Run(10);
		Assert.True(told && !ph && !GameObject.Find("dust") && !GameObject.Find("boom(Clone)"));
	}
}

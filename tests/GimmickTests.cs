/*
 * Places gimmick components at separate x positions so their contacts don't interfere, runs a few
 * frames, and checks velocities, destroyed objects, broadcast events and recorded sounds. Bodies
 * are gravity-free spheres, so any motion comes from the gimmick under test. A theory runs the
 * same sound checks on Lift and RigidbodySound through dynamic, since both expose the same sound
 * fields.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class GimmickTests : Scene
{
	/// <summary>
	/// Makes a gravity-free unit sphere at (x, y, 0); its tag decides which gimmicks react to it.
	/// </summary>
	static Rigidbody Body(string name, float x, float y, string tag = "Untagged")
	{
		GameObject go = Make(name, typeof(SphereCollider), typeof(Rigidbody));
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0f);
		go.rigidbody.useGravity = false;
		return go.rigidbody;
	}

	/// <summary>
	/// Adds the given components, then a box collider at x, either solid or a trigger.
	/// </summary>
	static GameObject Box(string name, float x, bool trigger, params System.Type[] types)
	{
		GameObject go = Make(name, types);
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		go.transform.position = new Vector3(x, 0f, 0f);
		return go;
	}

	// Forces on contact, the scene bound, hidden boxes, the death zone's push and the bombs.
	[Fact]
	public void ContactGimmicks()
	{
		MasterAudio.Played.Clear();
		PlayMakerFSM.BroadcastEvents.Clear();
		ApplyForce af = Box("pad", 0f, true, typeof(ApplyForce)).GetComponent<ApplyForce>();
		af.m_tags.Add("Player");
		af.m_enter = true;
		// The Player-tagged body ends with an upward speed of 5, not 10, so the direction's length
		// of 2 does not scale the force; the untagged o gets nothing.
		af.m_direction = Vector3.up * 2f;
		af.m_force = 5f;
		af.m_playSound = "boing";
		Rigidbody p = Body("p", 0f, 0f, "Player"), o = Body("o", 0f, 0f);
		Box("bound", 10f, true, typeof(SceneBound));
		// At the bound only the untagged b2 is destroyed. The Player-tagged b1 stays and raises
		// the single SCENE_BOUND_OUT broadcast, and the MovingPlatform-tagged b3 is kept.
		Rigidbody b1 = Body("b1", 10f, 0f, "Player"), b2 = Body("b2", 10f, 0f), b3 = Body("b3", 10f, 0f, "MovingPlatform");
		Renderer shown = Box("box", 20f, false, typeof(MeshRenderer), typeof(ShowBlackBox)).renderer;
		Renderer hidden = Box("box2", 24f, false, typeof(MeshRenderer), typeof(ShowBlackBox)).renderer;
		shown.GetComponent<ShowBlackBox>().m_showSound = "show";
		// The Player-tagged pb overlaps the first box and shows it, with a sound at the box's
		// position; the untagged body by the second box leaves it hidden.
		Body("pb", 20.9f, 0f, "Player");
		Body("ob", 24.9f, 0f);
		Box("floor", 40f, false).transform.localScale = new Vector3(30f, 1f, 1f);
		// The floor spans x 25 to 55 with its top at 0.5. fast hits it at 40 per second and
		// explodes into fx, slow at 1 per second survives, and crate, 1.2 from fast, is pushed
		// away by the blast.
		Rigidbody slow = Body("slow", 37f, 1.2f), fast = Body("fast", 40f, 1.5f), crate = Body("crate", 41.2f, 1f);
		slow.velocity = Vector3.down;
		fast.velocity = Vector3.down * 40f;
		fast.gameObject.AddComponent<BombBall>().m_destoryFX = Engine.Prefab("fx");
		slow.gameObject.AddComponent<BombBall>();
		Body("bomb", 50f, 3f).gameObject.AddComponent<BombBall>();
		// With the player overlapping it, the bomb is gone and the player is thrown toward +x.
		Rigidbody pl = Body("pl", 50.9f, 3f, "Player");
		pl.gameObject.AddComponent<MovingObject>();
		Run(3);
		Assert.Equal(5f, p.velocity.y, 3);
		Assert.Equal(0f, o.velocity.y);
		Assert.Contains(MasterAudio.Played, s => s.group == "boing");
		Assert.Equal(new[] { "PLAYER/SCENE_BOUND_OUT" }, PlayMakerFSM.BroadcastEvents);
		Assert.True(b1 && !b2 && b3);
		Assert.True(shown.enabled && !hidden.enabled);
		Assert.Contains(MasterAudio.Played, s => s.group == "show" && s.point.x == 20f);
		Assert.True(slow && !fast && GameObject.Find("fx(Clone)"));
		Assert.True(crate.velocity.x > 1f);
		Assert.Null(GameObject.Find("bomb"));
		Assert.True(pl.velocity.x > 5f);
		Rigidbody pushed = Body("pushed", 61f, 0f);
		Make("dz", typeof(CharacterController), typeof(DeathZone)).transform.position = new Vector3(60f, 0f, 0f);
		// Moving the death zone's controller into the body pushes it to the right at a speed of 2.
		GameObject.Find("dz").GetComponent<CharacterController>().Move(Vector3.right * 0.5f);
		Assert.Equal(Vector3.right * 2f, pushed.velocity);
	}

	// Lifts and bodies play move, loop and impact sounds; a body that stops before its start sound ends plays no loop; no start sound is no fault.
	[Theory]
	[InlineData(typeof(Lift))]
	[InlineData(typeof(RigidbodySound))]
	public void MoveSounds(System.Type type)
	{
		MasterAudio.Played.Clear();
		// Static sound state is shared between tests, so it is cleared and the two looping groups
		// are registered first.
		MasterAudio.LoopingGroups.UnionWith(new[] { "lift/amb", "lift/loop" });
		Rigidbody r = Body("lift", 0f, 0f);
		dynamic s = r.gameObject.AddComponent(type);
		s.m_moveAmbientSound = "lift/amb";
		s.m_moveStartSound = "start";
		s.m_moveLoopSound = "lift/loop";
		s.m_impactSound = "hit";
		r.velocity = Vector3.right * 6f;
		Run(3);
		// The start sound plays between the ambient and loop sounds, and only the two looping
		// groups stay playing.
		Assert.Equal(new[] { "lift/amb", "start", "lift/loop" }, MasterAudio.Played.ConvertAll(x => x.group));
		Assert.Equal(2, MasterAudio.Playing.Count);
		r.velocity = Vector3.zero;
		Run(30);
		Assert.Empty(MasterAudio.Playing);
		r.velocity = Vector3.right * 6f;
		// A one-frame move stops before the start sound ends, so no loop begins and nothing is
		// left playing.
		Run(1);
		r.velocity = Vector3.zero;
		Run(30);
		Assert.Empty(MasterAudio.Playing);
		s.m_moveStartSound = "";
		r.velocity = Vector3.right * 6f;
		Run(1);
		Assert.Contains("lift/amb", MasterAudio.Playing.ConvertAll(x => x.soundGroup));
		Assert.DoesNotContain("[Error]", Log);
		r.velocity = Vector3.zero;
		Run(30);
		// The wall's face is 1.2 - 0.5 = 0.7 ahead and the sphere's edge is 0.5 ahead, leaving a
		// 0.2 gap. At 20 per second the sphere covers 0.4 in one 0.02 s frame, so the impact sound
		// plays within 2 frames.
		Box("wall", r.transform.position.x + 1.2f, false);
		r.velocity = Vector3.right * 20f;
		Run(2);
		Assert.Contains(MasterAudio.Played, x => x.group == "hit");
	}

	// Platforms move, rotators spin up and down, the laser grows, the goal lifts, a body turns to its target.
	[Fact]
	public void MovingGimmicks()
	{
		Platform pf = Make("pf", typeof(BoxCollider), typeof(Rigidbody), typeof(Platform)).GetComponent<Platform>();
		Rotation rot = Make("rot", typeof(PlayMakerFSM), typeof(Rotation)).GetComponent<Rotation>();
		rot.m_flgOn = true;
		rot.m_speed = rot.m_accel = 90f;
		Laser l = Make("laser", typeof(LineRenderer), typeof(Laser)).GetComponent<Laser>();
		l.m_widthCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		GameObject goal = Make("goal", typeof(CapsuleCollider), typeof(MovingObject));
		goal.AddComponent<CharacterGoalIn>();
		Rigidbody look = Body("look", 0f, 20f);
		look.gameObject.AddComponent<LookAtController>().target = Body("target", 5f, 20f).transform;
		Run(60);
		// This check is consistent with the platform moving 1 unit per second: 60 frames are 1.2 s
		// and give x = 1.2.
		Assert.Equal(1.2f, pf.transform.position.x, 3);
		// Accelerating at 90 per second, the rotator reaches its speed cap of 90 after 1 s of the
		// 1.2 s run.
		Assert.Equal(90f, rot.m_currentSpeed);
		LineRenderer line = l.GetComponent<LineRenderer>();
		Assert.Equal(5, line.positionCount);
		Assert.Equal(1.2f, line.GetPosition(4).z, 3);
		Assert.InRange(line.startWidth, 0.1f, 0.2f);
		Assert.True(goal.transform.position.y > 1.5f);
		Assert.True(look.transform.up.x > 0.9f);
		rot.m_flgOn = false;
		Run(50);
		Assert.Equal(0f, rot.m_currentSpeed);
		Assert.Equal(new[] { "On", "Off" }, rot.GetComponent<PlayMakerFSM>().Events);
		// The angle adds up as follows: 45 degrees while speeding up over 1 s, 18 at full speed
		// for 0.2 s, then 45 while slowing for 1 s, 108 in total.
		Assert.Equal(108f, Vector3.Angle(Vector3.forward, rot.transform.forward), 1);
	}
}

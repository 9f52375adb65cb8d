/*
 * Checks character control end to end. A player built from a capsule, a ground checker child and
 * CharacterControlNormal falls onto boxes, acts on keys and Move input, and stops at a goal
 * trigger. Separate cases test slope handling and the virtual pads and buttons that feed
 * GameInput. Each test advances the simulation with Run and reads positions, animator parameters
 * and axes after a set number of frames.
 */
using UnityEngine;
using Xunit;

public class ControlTests : Scene
{
	/// <summary>
	/// The ground checker sits at -0.97, just above the capsule's bottom at -1 for the default
	/// height of 2, so the default reach of 0.05 ends 0.03 below the feet; the slope test passes
	/// 0.45 so the checker can reach a tilted surface.
	/// </summary>
	static GameObject Player(Vector3 pos, float checkDist = 0.05f)
	{
		GameObject p = Make("Player");
		p.tag = "Player";
		p.transform.position = pos;
		GameObject g = Child(p, "Ground", typeof(GroundChecker));
		g.transform.localPosition = new Vector3(0f, -0.97f, 0f);
		g.GetComponent<GroundChecker>().m_checkDist = checkDist;
		p.AddComponent<CapsuleCollider>();
		p.AddComponent<MovingObject>();
		p.AddComponent<Animator>();
		p.AddComponent<CharacterControlNormal>().m_goalFx = Engine.Prefab("GoalFx");
		return p;
	}

	static void Box(string name, Vector3 pos, Vector3 size, float tilt = 0f)
	{
		GameObject b = Make(name, typeof(BoxCollider));
		b.transform.position = pos;
		b.transform.localScale = size;
		b.transform.rotation = Quaternion.Euler(0f, 0f, tilt);
	}

	// The player lands, attacks, jumps, walks along Move input into the goal, which stops it; the goal shows its effect.
	[Fact]
	public void PlayerLandsWalksIntoGoal()
	{
		Make("Cam", typeof(Camera)).tag = "MainCamera";
		Make("Input", typeof(GameInput));
		Box("Floor", Vector3.zero, new Vector3(40f, 1f, 40f));
		GameObject goal = Make("Goal", typeof(BoxCollider), typeof(GoalTrigger));
		goal.collider.isTrigger = true;
		goal.transform.position = new Vector3(4f, 1.5f, 0f);
		GameObject p = Player(new Vector3(0f, 3f, 0f));
		MovingObject m = p.GetComponent<MovingObject>();
		Animator a = p.GetComponent<Animator>();
		Run(60);
		// The floor's top is at 0.5 and the capsule's centre rests 1 above it, which gives y =
		// 1.5.
		Assert.Equal(1.5f, p.transform.position.y, 2);
		Assert.True(m.m_isGround);
		// Z and Jump are pressed in the same frame. The animator flags are set at once, while the
		// jump itself only happens when Event_Jump is sent.
		Input.SetKey(KeyCode.Z, true);
		Input.SetButton("Jump", true);
		Run(1);
		Assert.Equal(1, a.GetInteger("Attack"));
		Assert.True(a.GetBool("Jump"));
		Input.SetButton("Jump", false);
		p.SendMessage("Event_Jump");
		Run(10);
		// Ten frames later the attack value is back to 0, and the Event_Jump impulse has lifted
		// the player above its start height of 3.
		Assert.Equal(0, a.GetInteger("Attack"));
		Assert.True(p.transform.position.y > 3f && !m.m_isGround);
		Run(250);
		Assert.True(m.m_isGround);
		GameInput.Instance.SetAxis("Move", Vector3.right);
		Run(100);
		// The goal box spans x 3.5 to 4.5 and the capsule's radius is 0.5, so the player touches
		// it when its centre reaches 3; once stopped, it stays between 3 and 3.5.
		Assert.InRange(p.transform.position.x, 3f, 3.5f);
		Assert.Equal(1f, p.transform.forward.x, 2);
		Assert.False(p.GetComponent<CharacterControlNormal>().m_enableInput);
		// Reaching the goal records the current stage as cleared.
		Assert.Equal(1, PlayerPrefs.GetInt("clear_" + Game.CurrentStage));
		p.SendMessage("OnPlayerGoal");
		Assert.Equal(p.transform.position, GameObject.Find("GoalFx(Clone)").transform.position);
		// With the body kinematic and a forward move direction set directly, one frame must move
		// it by the move speed times 0.02, the time that one frame advances.
		p.rigidbody.isKinematic = true;
		m.m_controlMoveDir = Vector3.forward;
		Vector3 before = p.transform.position;
		Run(1);
		Assert.Equal(m.m_data.m_moveSpeed * 0.02f, p.transform.position.z - before.z, 4);
	}

	// A gentle slope holds the player and tilts it to the ground normal, a slope over the limit slides it down.
	[Fact]
	public void SlopeHoldsOrSlides()
	{
		Make("Input", typeof(GameInput));
		Box("Gentle", Vector3.zero, new Vector3(20f, 1f, 4f), 30f);
		Box("Steep", new Vector3(0f, 0f, 10f), new Vector3(20f, 1f, 4f), 50f);
		// a starts on the 30 degree slope and uses the ground normal, b starts over the 50 degree
		// one, and both get a ground reach of 0.45.
		GameObject a = Player(new Vector3(0f, 1.5f, 0f), 0.45f), b = Player(new Vector3(0f, 1.8f, 10f), 0.45f);
		a.GetComponentInChildren<GroundChecker>().m_useGroundNormal = true;
		Run(100);
		Assert.True(a.GetComponent<MovingObject>().m_isGround);
		// While held on the gentle slope, a may creep down by at most 0.2 in x.
		Assert.InRange(a.transform.position.x, -0.2f, 0f);
		Assert.Equal(0f, Vector3.Angle(a.transform.up, Quaternion.Euler(0f, 0f, 30f) * Vector3.up), 1);
		// The +50 degree tilt about z lowers the steep box's negative-x end, and b is expected to
		// slide more than 5 units that way.
		Assert.True(b.transform.position.x < -5f);
	}

	// Pad drags and keys become camera-relative Move axes that fade by a tenth each frame; the Left and Center pivots centre the pad, a hidden pad takes no press, a drag back into the dead zone zeroes the axis; buttons count for one frame and show the table's actions of the spawned character.
	[Fact]
	public void PadsAndButtons()
	{
		GameObject cam = Make("Cam", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(30f, 90f, 0f);
		VirtualPad pad = Make("PadMove", typeof(VirtualPad)).GetComponent<VirtualPad>();
		pad.m_texture = pad.m_textureBack = new Texture2D(64, 64);
		pad.m_center = new Vector2(200f, 500f);
		pad.m_syncUnityInput = true;
		GameInput input = GameInput.Instance;
		Input.SetMousePosition(new Vector3(200f, 280f, 0f));
		Run(1);
		Input.SetMouseButton(0, true);
		Run(1);
		// Axes fade by a tenth each frame, so a raw value of 0.6 reads as 0.54 one frame later.
		Assert.Equal(0.54f, input.GetAxis("Move").z, 3);
		// With the camera yawed 90 degrees, a forward pad direction maps to world right in camera
		// space, and the 30 degree pitch does not tilt the result.
		Assert.Equal(0f, Vector3.Distance(Vector3.right, input.GetAxisCam("Move")), 3);
		Input.SetMouseButton(0, false);
		Input.SetAxis("Horizontal", 1f);
		Run(20);
		// After 20 frames of full Horizontal key input the pad's value has faded away, and the
		// camera-relative axis is the camera's right, which at yaw 90 is world -z.
		Assert.Equal(0f, Vector3.Distance(-Vector3.forward, input.GetAxisCam("Move")), 3);
		Input.SetAxis("Horizontal", 0f);
		// Releases the button, moves the mouse to GUI coordinates x, y (screen y flipped by
		// Screen.height), presses again, and returns the pad's raw forward value before any fade.
		System.Func<VirtualPad, float, float, float> press = (vp, x, y) =>
		{
			Input.SetMouseButton(0, false);
			Run(1);
			Input.SetMousePosition(new Vector3(x, Screen.height - y, 0f));
			Input.SetMouseButton(0, true);
			Run(1);
			return vp.m_controlDir.z;
		};
		// Both pivots are expected to give 0.6 for these presses, even though the centres and
		// press points differ.
		pad.m_pivot = VirtualPad.Pivot.Left;
		pad.m_center = new Vector2(200f, 0f);
		Assert.Equal(0.6f, press(pad, 200f, 300f), 3);
		pad.m_pivot = VirtualPad.Pivot.Center;
		pad.m_center = Vector2.zero;
		Assert.Equal(0.6f, press(pad, 640f, 300f), 3);
		VirtualPad hidden = Make("Hidden", typeof(VirtualPad)).GetComponent<VirtualPad>();
		hidden.m_name = "Hidden";
		hidden.m_visibleGui = false;
		// A pad with m_visibleGui off ignores the press and keeps a zero direction.
		Assert.Equal(0f, press(hidden, 0f, 60f));
		Input.SetMouseButton(0, false);

		GameObject ui = Make("UiPad", typeof(UiVirtualPad));
		UiVirtualPad u = ui.GetComponent<UiVirtualPad>();
		u.m_name = "Pad";
		u.m_stick = Child(ui, "Stick");
		UICamera.lastTouchPosition = new Vector2(680f, 360f);
		// UiVirtualPad reads UICamera.lastTouchPosition on OnPress and OnDrag. A touch at 680
		// gives 0.45 in x, while 645 falls inside the dead zone and zeroes the axis.
		ui.SendMessage("OnPress", true);
		Run(1);
		Assert.Equal(0.45f, input.GetAxis("Pad").x, 3);
		UICamera.lastTouchPosition = new Vector2(645f, 360f);
		ui.SendMessage("OnDrag", Vector2.zero);
		Run(1);
		Assert.Equal(Vector3.zero, input.GetAxis("Pad"));
		UICamera.lastTouchPosition = new Vector2(680f, 360f);
		ui.SendMessage("OnDrag", Vector2.zero);
		Run(1);
		ui.SendMessage("OnPress", false);
		Run(1);
		// After release the axis decays instead of dropping at once, and two more frames bring it
		// to zero.
		Assert.InRange(input.GetAxis("Pad").x, 0f, 0.5f);
		Run(2);
		Assert.Equal(Vector3.zero, input.GetAxis("Pad"));

		GameObject[] b = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			b[i] = Make("B" + i);
			Child(b[i], "L", typeof(UILabel));
			GameButtonUI g = b[i].AddComponent<GameButtonUI>();
			g.m_actionIndex = i;
			g.m_name = "Attack";
			g.SendMessage("OnPress", true);
		}
		// Each of the three buttons presses Attack in the same frame, so the count is 3; one frame
		// later it resets to 0.
		Assert.Equal(3, input.GetButton("Attack"));
		Run(1);
		Assert.Equal(0, input.GetButton("Attack"));
		// Spawning the player character gives the buttons its action table: index 1 shows Kick and
		// index 2's label is disabled.
		PlayerTests.Setup();
		Assert.Equal("Kick", b[1].GetComponentInChildren<UILabel>().text);
		Assert.False(b[2].GetComponentInChildren<UILabel>().enabled);
	}
}

/*
 * Exercises the Motor movement code and a car built on GroundChecker and MovingObject. The tests
 * cover landing, walking, jumping, jump pads, riding platforms, pushes between motors, and the
 * car's wheel, skid, smoke and sound effects. Each test keeps stepping the same objects, so later
 * checks start from wherever earlier frames left them.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class MotorTests : Scene
{
	/// <summary>
	/// Makes a Player-tagged motor with a CharacterController at pos; spider picks SpiderControl
	/// instead of plain Motor, and the Motor component found on the object is returned.
	/// </summary>
	static Motor Motor(string name, Vector3 pos, bool spider = false)
	{
		GameObject g = Make(name, typeof(CharacterController), spider ? typeof(SpiderControl) : typeof(Motor));
		g.tag = "Player";
		g.transform.position = pos;
		return g.GetComponent<Motor>();
	}

	static GameObject Trigger(string name, Vector3 pos, System.Type type)
	{
		GameObject g = Make(name, typeof(BoxCollider), type);
		g.collider.isTrigger = true;
		g.transform.position = pos;
		return g;
	}

	// A controlled motor lands, walks and turns along Move input, jumps, is thrown up by a jump pad and carried by a platform.
	[Fact]
	public void MotorWalksJumpsAndRides()
	{
		MasterAudio.Played.Clear();
		Make("Floor", typeof(BoxCollider)).transform.localScale = new Vector3(40f, 1f, 40f);
		Make("Cam", typeof(Camera)).tag = "MainCamera";
		Motor a = Motor("A", new Vector3(0f, 3f, 0f), true);
		a.m_useControl = true;
		a.m_motorData.m_moveAccel = 10f;
		Run(50);
		Assert.True(a.IsGround);
		// The controller's centre rests 1 above the floor top at 0.5, which gives y = 1.5.
		Assert.Equal(1.5f, a.transform.position.y, 2);
		GameInput.Instance.SetAxis("Move", Vector3.right);
		Run(100);
		// With an acceleration of 10, the motor covers between 0.5 and 2 units in 100 frames and
		// turns to face +x.
		Assert.InRange(a.transform.position.x, 0.5f, 2f);
		Assert.Equal(1f, a.transform.forward.x, 2);
		GameInput.Instance.SetAxis("Move", Vector3.zero);
		// The button sets the Jump animator flag, but the rise itself needs Event_Jump.
		GameInput.Instance.OnButton("Jump");
		Run(1);
		Assert.True(a.GetComponent<Animator>().GetBool("Jump"));
		a.SendMessage("Event_Jump");
		Run(20);
		Assert.True(a.transform.position.y > 4f);
		Run(100);
		Vector3 p = a.transform.position;
		// A HighJump trigger placed at the landed position throws the motor back above 2 and plays
		// its sound.
		Trigger("Pad", p, typeof(HighJump));
		Run(8);
		Assert.True(a.transform.position.y > 2f);
		Assert.Contains(MasterAudio.Played, s => s.group == "HighJump");
		Run(100);
		GameObject lift = Make("Lift", typeof(BoxCollider), typeof(Rigidbody), typeof(Platform));
		lift.tag = "MovingPlatform";
		// The lift's centre sits 1.5 below p, so its top, half its unit height higher, meets the
		// motor's feet. The Area trigger child makes the motor a child of the lift while it stands
		// on it.
		lift.transform.position = p - new Vector3(0f, 1.5f, 0f);
		Trigger("Area", p, typeof(MovingPlatform)).transform.parent = lift.transform;
		Run(100);
		Assert.Equal(lift.transform, a.transform.parent);
		// Over 100 frames the lift moves 2 in x, and the parented motor moves with it.
		Assert.Equal(p.x + 2f, lift.transform.position.x, 2);
		Assert.Equal(p.x + 2f, a.transform.position.x, 1);
	}

	// The spider's attack and explosions push motors, and overlapping motors are pushed apart.
	[Fact]
	public void MotorsPushed()
	{
		Make("Floor", typeof(BoxCollider)).transform.localScale = new Vector3(40f, 1f, 40f);
		Motor a = Motor("A", new Vector3(0f, 1.5f, 0f), true), b = Motor("B", new Vector3(0f, 1.5f, 1.5f)), c = Motor("C", new Vector3(5f, 1.5f, 0f));
		Run(20);
		// The spider attack sets b, 1.5 ahead along z, moving at 20 along z, and leaves c, 5 away,
		// still.
		a.SendMessage("Event_Attack");
		Assert.Equal(20f, b.m_curVelocity.z, 1);
		Assert.Equal(Vector3.zero, c.m_curVelocity);
		// An explosion of force 10 at x = 4 with radius 2 reaches c, 1 away, and pushes it past
		// 5.2; a, 4 away, keeps x = 0.
		MotorUtil.AddExplosionForce(10f, new Vector3(4f, 1.5f, 0f), 2f, null);
		Run(50);
		Assert.True(b.transform.position.z > 2f && c.transform.position.x > 5.2f);
		Assert.Equal(0f, a.transform.position.x, 3);
		// Placing c 0.6 from b makes their controllers overlap; MotorUtil counts one collision and
		// pushes them more than 1 apart.
		c.transform.position = b.transform.position + new Vector3(0.6f, 0f, 0f);
		MotorUtil u = Object.FindObjectOfType<MotorUtil>();
		Run(1);
		Assert.Equal(1, u.m_collisionCount);
		Run(10);
		Assert.True(Vector3.Distance(b.transform.position, c.transform.position) > 1f);
	}

	// The car's control and effects: wheels spin with speed, a sharp turn leaves a skid mark and smoke and raises the skid volume, a jump detaches the mark, death stops the input.
	[Fact]
	public void CarWheelsSkidAndSound()
	{
		MasterAudio.LoopingGroups.Add("CarAccel");
		Make("Cam", typeof(Camera)).tag = "MainCamera";
		Make("Input", typeof(GameInput));
		Make("Floor", typeof(BoxCollider)).transform.localScale = new Vector3(40f, 1f, 40f);
		GameObject car = Make("Car");
		car.transform.position = new Vector3(0f, 2f, 0f);
		GameObject g = Child(car, "Ground", typeof(GroundChecker), typeof(MotorSmoke));
		g.transform.localPosition = new Vector3(0f, -0.47f, 0f);
		g.GetComponent<MotorSmoke>().m_smokePrefab = Engine.Prefab("Smoke");
		car.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 2f);
		car.AddComponent<MovingObject>();
		car.AddComponent<Animator>();
		car.AddComponent<CharaterControlCar>();
		CarSound cs = car.AddComponent<CarSound>();
		cs.m_soundAccel = "CarAccel";
		cs.m_soundSkid = "CarSkid";
		MotorWheel w = Child(car, "Wheel", typeof(MotorWheel)).GetComponent<MotorWheel>();
		Transform tire = Child(w.gameObject, "Tire").transform;
		w.m_wheelObject = tire.gameObject;
		w.m_rotationAxis = Vector3.right;
		w.m_groundChecker = g.GetComponent<GroundChecker>();
		w.m_skidMarkPrefab = Engine.Prefab("Skid");
		Run(50);
		GameInput input = GameInput.Instance;
		input.SetAxis("Move", Vector3.forward);
		Run(50);
		Quaternion q = tire.localRotation;
		Run(1);
		// At full speed the tire turns 20 degrees per frame.
		Assert.Equal(20f, Quaternion.Angle(q, tire.localRotation), 0);
		Assert.Equal(1f, cs.m_accVol, 2);
		// The playing accel loop takes its volume from m_accVol.
		Assert.Equal(cs.m_accVol, MasterAudio.Playing.Find(v => v.soundGroup == "CarAccel").volume);
		Assert.Equal(0f, cs.m_skidVol);
		Assert.Null(GameObject.Find("Skid(Clone)") ?? GameObject.Find("Smoke(Clone)"));
		// Switching Move from forward to right forces a sharp turn, which gives a skid mark
		// parented to the wheel, smoke, and a skid volume above 0.5.
		input.SetAxis("Move", Vector3.right);
		Run(5);
		Transform mark = GameObject.Find("Skid(Clone)").transform;
		Assert.Equal(w.transform, mark.parent);
		Assert.NotNull(GameObject.Find("Smoke(Clone)"));
		Assert.True(cs.m_skidVol > 0.5f);
		input.OnButton("Jump");
		Run(1);
		Assert.True(car.GetComponent<Animator>().GetBool("Jump"));
		// Jumping leaves the skid mark behind by unparenting it.
		Assert.Null(mark.parent);
		Run(50);
		Assert.Equal(0f, cs.m_skidVol);
		// After OnCharDied the car ignores the new -x input and keeps facing +x.
		car.SendMessage("OnCharDied");
		input.SetAxis("Move", -Vector3.right);
		Run(20);
		Assert.Equal(1f, car.transform.forward.x, 2);
		// LoopingGroups is shared static state, so the test removes the group it added.
		MasterAudio.LoopingGroups.Remove("CarAccel");
	}
}

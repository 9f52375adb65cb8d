/*
 * Builds a small scene with a top-down camera, a ground box, two player characters and a follow
 * light, then drives a CommonSystem object through simulated keys and mouse input, one frame at a
 * time. Each phase starts from the state the one before it left: the warp moves p1, the Tab switch
 * passes control from p1 to p2, and the level load must keep the first CommonSystem while dropping
 * the duplicate and p1.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CommonSystemTests : Scene
{
	/// <summary>
	/// Makes a Player-tagged character at x on the ground line; input decides which character
	/// starts with control, and the Tab switch later swaps that.
	/// </summary>
	static CharacterControlNormal Chara(float x, bool input)
	{
		GameObject go = Make("chara", typeof(CapsuleCollider), typeof(Animator), typeof(MovingObject), typeof(CharacterControlNormal));
		go.tag = "Player";
		go.transform.position = new Vector3(x, 0f, 0f);
		go.GetComponent<CharacterControlNormal>().m_enableInput = input;
		return go.GetComponent<CharacterControlNormal>();
	}

	// CommonSystem keys, input reset, DebugTools, F12, Alt+click warp, Tab, one instance across loads.
	[Fact]
	public void CommonSystem()
	{
		GameObject cam = Make("cam", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 10f, 0f);
		cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		Make("ground", typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(20f, 1f, 20f);
		CharacterControlNormal p1 = Chara(-3f, true), p2 = Chara(5f, false);
		GameObject light = Make("light", typeof(CharacterFollowLight));
		GameInput.Instance.SetAxis("Move", Vector3.right);
		// An empty key list lets the assertion below show that creating CommonSystem fills the
		// keys.
		Util.SecurePlayerPrefs.keys = new string[0];
		CommonSystem cs = Make("sys", typeof(CommonSystem)).GetComponent<CommonSystem>();
		cs.m_useDebugTool = cs.m_useF12ScreenCapture = cs.m_usePlayerWarp = cs.m_usePlayerChange = true;
		Assert.Equal("KEY_PLACEHOLDER_4", Util.SecurePlayerPrefs.keys[4]);
		Assert.Equal(Vector3.zero, GameInput.Instance.GetAxis("Move"));
		Input.SetKey(KeyCode.F12, true);
		Run(1);
		Assert.NotNull(cs.GetComponent<DebugTools>());
		Assert.Matches(new Regex(@"^ScreenShot/\d{8}_\d\d-\d\d-\d\d_\d+\.png$"), Application.lastScreenshot);
		Input.SetMousePosition(new Vector3(640f, 360f, 0f));
		Input.SetKey(KeyCode.LeftAlt, true);
		Input.SetMouseButton(0, true);
		Run(1);
		Input.SetMouseButton(0, false);
		Run(1);
		// The camera looks straight down from y = 10, so the Alt+click ray meets the ground's top
		// face at y = 0.5, and p1 is expected there.
		Assert.True(Vector3.Distance(new Vector3(0f, 0.5f, 0f), p1.transform.position) < 0.01f);
		Input.SetKey(KeyCode.Tab, true);
		Run(1);
		Input.SetKey(KeyCode.Tab, false);
		Run(1);
		Assert.False(p1.m_enableInput);
		Assert.True(p2.m_enableInput);
		// The follow light is expected at p2's x of 5 once control has passed to p2.
		Assert.Equal(5f, light.transform.position.x, 2);
		Application.LoadLevel("Stage");
		GameObject second = Make("sys", typeof(CommonSystem));
		Run(1);
		// Only cs survives the load; the second CommonSystem and p1, which nothing keeps across
		// loads, are gone.
		Assert.True(cs != null && second == null && p1 == null);
		Assert.Single(Object.FindObjectsOfType(typeof(CommonSystem)));
		Assert.DoesNotContain("[Error]", Log);
	}
}

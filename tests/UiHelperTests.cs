/*
 * Sends clicks, presses, trigger contacts and screen touches to small UI helper components and
 * checks what each one does. The checks cover the window it shows or closes, the PlayMaker events
 * broadcast in order, the URLs opened per platform and the analytics lines logged. The second test
 * covers labels filled from formats and prefs, parts hidden by platform, a delayed key hint,
 * activation in Awake, a single-instance object and the staff roll's scroll and end event. Both
 * tests clear BroadcastEvents first, because the final check compares the whole list.
 */
using UnityEngine;
using Xunit;

public class UiHelperTests : Scene
{
	static T Add<T>(string name) where T : Component
	{
		return Make(name, typeof(T)).GetComponent<T>();
	}

	// Clicks and triggers send their delegates, messages and events; the window shows, scales and closes.
	[Fact]
	public void ClicksAndTriggersSend()
	{
		PlayMakerFSM.BroadcastEvents.Clear();
		GameObject win = Make("win", typeof(TweenScale), typeof(WindowCharacterSelect));
		TweenScale tw = win.GetComponent<TweenScale>();
		// The window starts scaled to zero and inactive. The 0.1 s tween has time to finish within
		// 10 frames of 0.02 s.
		tw.from = win.transform.localScale = Vector3.zero;
		tw.duration = 0.1f;
		tw.enabled = false;
		win.SetActive(false);
		UIFunction panel = Add<UIFunction>("panel");
		UIButtonFunction show = Add<UIButtonFunction>("show");
		show.m_eventDelegate.Add(new EventDelegate(win.GetComponent<WindowCharacterSelect>(), "UIEvent_Show"));
		show.m_eventDelegate.Add(new EventDelegate(panel, "UIHide"));
		UIButtonFunction press = Add<UIButtonFunction>("press");
		// This button reacts only to press, so the OnClick sent before the press must broadcast
		// nothing.
		press.m_trigger = UIButtonFunction.Trigger.OnPress;
		press.m_type = UIButtonFunction.Type.BroadcastPlayMakerEvent;
		press.m_eventName = "PRESSED";
		UIButtonFunction close = Add<UIButtonFunction>("close");
		close.m_type = UIButtonFunction.Type.BroadcastMessage;
		close.m_functionName = "UIEvent_Close";
		TriggerFunction zone = Make("zone", typeof(BoxCollider), typeof(TriggerFunction)).GetComponent<TriggerFunction>();
		zone.collider.isTrigger = true;
		// Spheres tagged Player and Enemy are placed at the origin inside the zone. Only the
		// Player tag is listed, so only that contact calls UIEvent_SelectOK on the window.
		zone.m_tags = new System.Collections.Generic.List<string> { "Player" };
		zone.m_type = TriggerFunction.Type.BroadcastMessage;
		zone.m_boradcastType = TriggerFunction.BoradcastType.SpecifyGameObject;
		zone.m_targetObject = win;
		zone.m_functionName = "UIEvent_SelectOK";
		foreach (string tag in new[] { "Player", "Enemy" })
			Make(tag, typeof(SphereCollider), typeof(Rigidbody)).tag = tag;
		PMEventTouch touch = Make("touch", typeof(BoxCollider), typeof(PMEventTouch)).GetComponent<PMEventTouch>();
		touch.m_fsmEventName = "TOUCH";
		// The camera at x 10 looks along +z through the screen centre, so the mouse ray meets this
		// box at (10, 0, 5).
		touch.transform.position = new Vector3(10f, 0f, 5f);
		UIButtonOpenURL url = Add<UIButtonOpenURL>("url");
		url.m_url = "http://a";
		url.m_urlAndroid = "market://b";
		Add<UIButtonAnalyticsEvent>("stat").m_label = "L";
		show.SendMessage("OnClick");
		Run(10);
		Assert.True(win.activeSelf);
		Assert.Equal(Vector3.one, win.transform.localScale);
		Assert.False(panel.gameObject.activeSelf);
		press.SendMessage("OnClick");
		press.SendMessage("OnPress", true);
		close.SendMessage("OnClick");
		Run(10);
		Assert.Equal(Vector3.zero, win.transform.localScale);
		Make("cam", typeof(Camera)).tag = "MainCamera";
		GameObject.Find("cam").transform.position = new Vector3(10f, 0f, 0f);
		Input.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
		Input.SetMouseButton(0, true);
		Run(2);
		foreach (string n in new[] { "url", "stat" })
			GameObject.Find(n).SendMessage("OnClick");
		// Under the platform in use before the switch below, the Android URL is opened.
		Assert.Equal("market://b", Application.lastOpenedURL);
		Application.platform = RuntimePlatform.WindowsPlayer;
		url.SendMessage("OnClick");
		Assert.Equal("http://a", Application.lastOpenedURL);
		// Exactly these three events, in this order. The first click on press and the Enemy
		// contact add nothing.
		Assert.Equal(new[] { "SELECT_SPIDER", "PRESSED", "TOUCH" }, PlayMakerFSM.BroadcastEvents);
		Assert.Contains("Analytics Event : UI / Click / L", Log);
	}

	// Labels show formats and saved values; parts shown or hidden by platform; the staff roll scrolls and ends.
	[Fact]
	public void LabelsPartsAndStaffRoll()
	{
		PlayMakerFSM.BroadcastEvents.Clear();
		Application.platform = RuntimePlatform.WindowsPlayer;
		Game.CurrentStage = 1;
		GameObject root = Make("root", typeof(UIWidgetHelper));
		UILabelFormat fmt = Child(root, "fmt", typeof(UILabel), typeof(UILabelFormat)).GetComponent<UILabelFormat>();
		fmt.m_format = "{0}/{1}";
		// The format's {0}/{1} are filled with 3 and 5.
		fmt.TextFormat(3, 5);
		Assert.Equal("3/5", fmt.GetComponent<UILabel>().text);
		Util.SecurePlayerPrefs.SetInt("GoldCube", 7);
		PlayerPrefs.SetString("Name", "Bob");
		UILabelPlayerPrefs gold = Child(root, "gold", typeof(UILabel), typeof(UILabelPlayerPrefs)).GetComponent<UILabelPlayerPrefs>();
		gold.m_key = "GoldCube";
		// The gold label reads the secure pref as an int. The name label sets m_secure off and
		// reads plain PlayerPrefs.
		gold.m_type = UILabelPlayerPrefs.ValueType.Int;
		UILabelPlayerPrefs name = Child(root, "name", typeof(UILabel), typeof(UILabelPlayerPrefs)).GetComponent<UILabelPlayerPrefs>();
		name.m_key = "Name";
		name.m_secure = false;
		Add<UIPlatformDisable>("pc").m_diablePC = true;
		Add<UIPlatformDisable>("mobile").m_diableMobile = true;
		UIKeyInfo keys = Add<UIKeyInfo>("keys");
		// The hint waits 0.1 s. It is still hidden after 2 frames (0.04 s) and shown after 12
		// (0.24 s).
		keys.m_delay = 0.1f;
		keys.m_showWindowsPlayer = true;
		GameObject hint = Child(keys.gameObject, "hint");
		hint.SetActive(false);
		GameObject p = Engine.Prefab("awake");
		SetActiveInAwake a = p.AddComponent<SetActiveInAwake>();
		a.m_activate = false;
		a.m_callMethod.Add(new EventDelegate(Add<PMEventTouch>("touch"), "OnClick"));
		GameObject.Find("touch").GetComponent<PMEventTouch>().m_fsmEventName = "AWOKE";
		// The instance deactivates itself in Awake and, in the same step, calls the touch's
		// OnClick, which broadcasts AWOKE.
		Assert.False(((GameObject)Object.Instantiate(p)).activeSelf);
		GameObject first = Make("OnlyOne", typeof(SingletonObject));
		// A second object of the same name is removed at once, and the first stays.
		Assert.True(Make("OnlyOne", typeof(SingletonObject)) == null && first != null);
		StaffRoll roll = Make("roll", typeof(UILabel), typeof(StaffRoll)).GetComponent<StaffRoll>();
		roll.m_speed = 1000;
		roll.m_wait = 0.5f;
		Run(2);
		Assert.Equal("7", gold.GetComponent<UILabel>().text);
		Assert.Equal("Bob", name.GetComponent<UILabel>().text);
		// On Windows the PC-disabled part can no longer be found, while the mobile-disabled one
		// remains.
		Assert.Null(GameObject.Find("pc"));
		Assert.NotNull(GameObject.Find("mobile"));
		Assert.False(hint.activeSelf);
		Util.SecurePlayerPrefs.SetInt("GoldCube", 8);
		root.GetComponent<UIWidgetHelper>().BroadcastUpdateUI();
		// BroadcastUpdateUI makes the labels re-read their prefs without waiting for a frame.
		Assert.Equal("8", gold.GetComponent<UILabel>().text);
		Run(10);
		Assert.True(hint.activeSelf);
		// The roll starts half a screen plus 50 below centre. The integer division means an odd
		// height rounds toward zero.
		Assert.Equal(-(Screen.height + 100) / 2, roll.transform.localPosition.y);
		Assert.True(roll.enabled);
		Run(40);
		// After 52 frames, 1.04 s, the roll has finished and turned itself off, broadcasting
		// ENDSTAFFROLL.
		Assert.False(roll.enabled);
		Assert.Equal(new[] { "AWOKE", "ENDSTAFFROLL" }, PlayMakerFSM.BroadcastEvents);
	}
}

/*
 * One scene test of the follow camera and its helpers: the saved preset index, the preset button,
 * re-targeting on a player broadcast, the light that follows the player, and drag rotation that
 * hides and restores the move pad.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
	/// <summary>
	/// Drops height so that horizontal distances and angles can be compared.
	/// </summary>
	static Vector3 Flat(Vector3 v)
	{
		v.y = 0f;
		return v;
	}

	// The camera follows the selected player at the saved preset, a click cycles presets, drags turn it; the light follows.
	[Fact]
	public void CameraFollowsSelectedPlayer()
	{
		// Index 1 selects the second preset, with distance 4 and height 3. The label counts from
		// 1.
		PlayerPrefs.SetInt("CameraIndex", 1);
		GameObject a = Make("A"), b = Make("B"), pad = Make("PadMove");
		a.tag = "Player";
		b.transform.position = new Vector3(20f, 0f, 0f);
		Transform head = Child(b, "Head", typeof(FollowCamTarget)).transform;
		head.localPosition = Vector3.up;
		MotorFollowCam cam = Make("Cam", typeof(MotorFollowCam)).GetComponent<MotorFollowCam>();
		cam.transform.position = new Vector3(0f, 5f, -20f);
		GameObject light = Make("Light", typeof(CharacterFollowLight));
		light.GetComponent<CharacterFollowLight>().m_offset = new Vector3(0f, 8f, 0f);
		GameObject btn = Make("Btn");
		UILabel label = Child(btn, "L", typeof(UILabel)).GetComponent<UILabel>();
		btn.AddComponent<UIButtonChangeCamera>().m_cameraSet = new[] { new CameraSet(), new CameraSet { m_distance = 4f, m_height = 3f } };
		Run(100);
		Assert.Equal("Camera\n2", label.text);
		// Player A is at the origin, so the camera sits 3 up and 4 back along -z, at (0, 3, -4).
		Assert.Equal(0f, Vector3.Distance(new Vector3(0f, 3f, -4f), cam.transform.position), 2);
		// With two presets, a click wraps from index 1 to 0 and saves it.
		btn.SendMessage("OnClick");
		Assert.Equal("Camera\n1", label.text);
		Assert.Equal(0, PlayerPrefs.GetInt("CameraIndex"));
		Util.Message.Broadcast("OnPlayerSelected", b);
		// Right after selection, the light already has b's x and z but not the full 8 offset in
		// height.
		Assert.Equal(new Vector3(20f, 4f, 0f), light.transform.position);
		Run(200);
		Vector3 d = cam.transform.position - head.position;
		Assert.Equal(10f, d.y, 2);
		// The default CameraSet keeps the camera 10 above the head and 10 away from it
		// horizontally, looking at it.
		Assert.Equal(10f, Flat(d).magnitude, 2);
		Assert.Equal(0f, Vector3.Angle(cam.transform.forward, -d), 1);
		Assert.Equal(0f, Vector3.Distance(new Vector3(20f, 8f, 0f), light.transform.position), 1);
		GameObject rot = Make("Rot", typeof(UICameraRotation));
		rot.SendMessage("OnPress", true);
		// Pressing the rotation area hides PadMove, and releasing it shows the pad again.
		Assert.False(pad.activeSelf);
		for (int i = 0; i < 20; i++)
		{
			rot.SendMessage("OnDrag", new Vector2(100f, 10f));
			Run(1);
		}
		rot.SendMessage("OnPress", false);
		Assert.True(pad.activeSelf);
		Run(100);
		Vector3 e = cam.transform.position - head.position;
		// The drags turned the camera by at least 20 degrees around the head and raised it from 10
		// to 14, while its horizontal distance stayed 10.
		Assert.Equal(14f, e.y, 1);
		Assert.Equal(10f, Flat(e).magnitude, 2);
		Assert.InRange(Vector3.Angle(Flat(d), Flat(e)), 20f, 180f);
	}
}

/*
 * Checks the audio options against the MasterAudio layer. Saved volumes are applied at start,
 * volume sliders read and change them, and sound events play at an object's position. It also
 * checks a shared sound bank counted per carrier and freed after a delay, and the motion-blur
 * level saved and applied to the camera effect. Each test resets the MasterAudio statics it reads,
 * because they keep values from test to test.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class SoundOptionTests : Scene
{
	// Saved volumes applied, sliders change and save them with a test sound, sound events played.
	[Fact]
	public void VolumesSlidersAndEvents()
	{
		MasterAudio.MasterVolumeLevel = MasterAudio.PlaylistMasterVolume = 1f;
		MasterAudio.Played.Clear();
		PlayerPrefs.SetFloat("GAME/SOUND_VOLUME", 0.5f);
		PlayerPrefs.SetFloat("GAME/BGM_VOLUME", 0.25f);
		Make("ma", typeof(MasterAudioConfig));
		Run(1);
		Assert.Equal(0.5f, MasterAudio.MasterVolumeLevel);
		Assert.Equal(0.25f, MasterAudio.PlaylistMasterVolume);
		UIProgressBar bgm = Make("bgm", typeof(UISlider), typeof(UISliderBGMVolume)).GetComponent<UIProgressBar>();
		UIProgressBar snd = Make("snd", typeof(UISlider), typeof(UISliderSoundVolume)).GetComponent<UIProgressBar>();
		snd.GetComponent<UISliderSoundVolume>().m_testSoundName = "tick";
		// The sliders get 20 frames, 0.4 s, to take up the current volumes.
		Run(20);
		Assert.Equal(0.25f, bgm.value);
		Assert.Equal(0.5f, snd.value);
		// Slider moves change the volumes from then on. The sound slider moves twice, yet "tick"
		// must be played only once.
		bgm.value = 0.75f;
		snd.value = 0.8f;
		Run(1);
		snd.value = 0.6f;
		Run(1);
		Assert.Equal(0.75f, MasterAudio.PlaylistMasterVolume);
		Assert.Equal(0.6f, MasterAudio.MasterVolumeLevel);
		Assert.Single(MasterAudio.Played, p => p.group == "tick");
		bgm.gameObject.SetActive(false);
		snd.gameObject.SetActive(false);
		// Both volumes are read back from PlayerPrefs after the sliders are turned off.
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("GAME/BGM_VOLUME"));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("GAME/SOUND_VOLUME"));
		GameObject ev = Make("ev", typeof(EventSounds), typeof(CustomSoundTrigger));
		ev.transform.position = Vector3.one;
		Run(1);
		ev.SendMessage("OnCustomSoundEvent", "boom");
		// The event sound plays at the trigger object's position, Vector3.one.
		Assert.Contains(MasterAudio.Played, p => p.group == "boom" && p.point == Vector3.one);
	}

	// A sound bank shared by the characters that carry it is counted, and freed a while after the last one goes.
	[Fact]
	public void SharedSoundBank()
	{
		GameObject prefab = Engine.Prefab("char");
		GameObject b = new GameObject("bank");
		b.transform.parent = prefab.transform;
		b.AddComponent<DynamicSoundBank>().m_index = 7;
		// Both characters carry the same bank index 7, yet only one bank must remain. It is moved
		// to the root with a count of 2.
		Object c1 = Object.Instantiate(prefab), c2 = Object.Instantiate(prefab);
		Run(1);
		DynamicSoundBank bank = Assert.Single(Object.FindObjectsOfType<DynamicSoundBank>());
		Assert.Equal(2, bank.m_ref);
		Assert.Null(bank.transform.parent);
		Object.Destroy(c1);
		Run(1);
		Assert.Equal(1, bank.m_ref);
		Object.Destroy(c2);
		// 200 frames are 4 s with no carrier left, and the bank is still alive. By 260 frames, 5.2
		// s, it is gone.
		Run(200);
		Assert.True(bank);
		Run(60);
		Assert.False(bank);
	}

	// The motion-blur level saved and applied to the effect, the option toggles follow it.
	[Fact]
	public void MotionBlurOption()
	{
		AmplifyMotionEffect fx = Make("cam", typeof(AmplifyMotionEffect), typeof(CameraOption)).GetComponent<AmplifyMotionEffect>();
		GameObject panel = Make("panel");
		UIToggle[] t = new UIToggle[3];
		for (int i = 0; i < 3; i++)
		{
			t[i] = Child(panel, "MotionBlur(" + i + ")", typeof(UIToggle)).GetComponent<UIToggle>();
			t[i].group = 1;
		}
		UIOptionPanel op = panel.AddComponent<UIOptionPanel>();
		Run(1);
		// With no saved level, level 1 is in use: the effect is on at Mobile quality and toggle 1
		// is checked.
		Assert.True(fx.enabled && t[1].value);
		Assert.Equal(AmplifyMotion.Quality.Mobile, fx.QualityLevel);
		op.SelectMotionBlur2();
		Assert.Equal(AmplifyMotion.Quality.Standard, fx.QualityLevel);
		op.SelectMotionBlur0();
		// Level 0 turns the effect off instead of picking a quality, and saves 0 as "blurLevel".
		Assert.False(fx.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("blurLevel"));
		panel.SetActive(false);
		// Turning the panel on again re-reads the saved level into the toggles.
		panel.SetActive(true);
		Assert.True(t[0].value && !t[1].value);
	}
}

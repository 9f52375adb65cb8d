/*
 * Binds a progress bar to the master sound volume. It loads the saved level at start, applies bar
 * changes each frame with an audible test sound, and saves the value when disabled.
 */
using UnityEngine;

public class UISliderSoundVolume : MonoBehaviour
{
	private UIProgressBar m_bar;
	
	public string m_testSoundName;
	private float m_value;

	private float m_lastPlay;
	public float m_playTestInterval = 0.3f;

	void Start ()
	{
		m_bar = GetComponent<UIProgressBar>();

		MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat(Util.PrefsKey.Config.SOUND_VOLUME, 1.0f);

		m_bar.value = MasterAudio.MasterVolumeLevel;
		m_value = m_bar.value;
	}
	
	void Update ()
	{
		if (m_value != m_bar.value)
		{
			m_value = m_bar.value;
			MasterAudio.MasterVolumeLevel = m_value;
			
			// The test sound plays at most once per m_playTestInterval of level time. With 0.3, a
			// change at 1.0 s plays, and further changes up to 1.3 s stay silent.
			if (m_lastPlay + m_playTestInterval < Time.timeSinceLevelLoad)
			{
				m_lastPlay = Time.timeSinceLevelLoad;

				AudioTest();
			}
		}
	}
	
	void OnDisable()
	{
		PlayerPrefs.SetFloat(Util.PrefsKey.Config.SOUND_VOLUME, m_value);
	}

	void AudioTest()
	{
		MasterAudio.PlaySound(m_testSoundName, 1.0f);
	}
}

/*
 * Binds a progress bar to the music playlist volume. It loads the saved value at start, pushes
 * each bar change to MasterAudio in Update, and saves the last value to PlayerPrefs when disabled.
 */
using UnityEngine;

public class UISliderBGMVolume : MonoBehaviour
{
	private UIProgressBar m_bar;
	private float m_value;
	
	void Start ()
	{
		m_bar = GetComponent<UIProgressBar>();

		MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat(Util.PrefsKey.Config.BGM_VOLUME, 1.0f);

		m_bar.value = MasterAudio.PlaylistMasterVolume;
		m_value = m_bar.value;
	}

	void Update ()
	{
		if (m_bar == null)
			return;

		if (m_value != m_bar.value)
		{
			m_value = m_bar.value;
			MasterAudio.PlaylistMasterVolume = m_value;
		}
	}

	void OnDisable()
	{
		PlayerPrefs.SetFloat(Util.PrefsKey.Config.BGM_VOLUME, m_value);
	}
}

/*
 * Applies the saved master and playlist volumes from PlayerPrefs to MasterAudio at start,
 * defaulting both to full volume.
 */
using UnityEngine;

[RequireComponent(typeof(MasterAudio))]
public class MasterAudioConfig : MonoBehaviour
{
	void Start ()
	{
		MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat(Util.PrefsKey.Config.SOUND_VOLUME, 1.0f);
		MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat(Util.PrefsKey.Config.BGM_VOLUME, 1.0f);
	}
}

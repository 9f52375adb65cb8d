using UnityEngine;

[RequireComponent(typeof(MasterAudio))]
public class MasterAudioConfig : MonoBehaviour
{
	void Start ()
	{
		MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("GAME/SOUND_VOLUME", 1.0f);
		MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("GAME/BGM_VOLUME", 1.0f);
	}
}

// Stand-in for Master Audio (DarkTonic.MasterAudio): no sound device; records what plays and keeps what is playing.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class PlayedSound
	{
		public string group;
		public Transform transform;
		public Vector3 point;
		public float volume;
	}

	public class PlaySoundResult
	{
		public SoundGroupVariation ActingVariation;
	}

	public class MasterAudio : MonoBehaviour
	{
		public static float MasterVolumeLevel = 1f;
		public static float PlaylistMasterVolume = 1f;
		public static List<PlayedSound> Played = new List<PlayedSound>();
		public static List<SoundGroupVariation> Playing = new List<SoundGroupVariation>();
		// Groups named here loop until stopped; any other sound ends the frame after it starts.
		public static HashSet<string> LoopingGroups = new HashSet<string>();

		static MasterAudio s_instance;
		public static MasterAudio SafeInstance { get { return s_instance; } }

		void Awake()
		{
			s_instance = this;
		}

		// A sound with no group name plays nothing, and the call answers null.
		internal static PlaySoundResult Play(string group, Transform source, Vector3 point, bool follow, float volume)
		{
			if (string.IsNullOrEmpty(group))
			{
				return null;
			}
			Played.Add(new PlayedSound { group = group, transform = source, point = point, volume = volume });
			GameObject go = new GameObject(group);
			go.transform.position = point;
			SoundGroupVariation v = go.AddComponent<SoundGroupVariation>();
			v.soundGroup = group;
			v.source = source;
			v.follow = follow;
			v.loop = LoopingGroups.Contains(group);
			v.volume = volume;
			Playing.Add(v);
			return new PlaySoundResult { ActingVariation = v };
		}

		public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f)
		{
			return Play(sType, null, Vector3.zero, false, volumePercentage);
		}

		public static PlaySoundResult PlaySound3DAtVector3(string sType, Vector3 sourcePosition)
		{
			return Play(sType, null, sourcePosition, false, 1f);
		}

		public static void PlaySound3DAtVector3AndForget(string sType, Vector3 sourcePosition)
		{
			Play(sType, null, sourcePosition, false, 1f);
		}

		public static void PlaySound3DAndForget(string sType, Transform sourceTrans, bool attachToSource = false, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f)
		{
			Play(sType, sourceTrans, sourceTrans.position, attachToSource, volumePercentage);
		}

		// Pitch, delay, variation name and the last two flags are passed by callers but change nothing here.
		public static PlaySoundResult PlaySound3DFollowTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool flag1 = false, bool flag2 = false)
		{
			return Play(sType, sourceTrans, sourceTrans.position, true, volumePercentage);
		}

		public static void StopAllSoundsOfTransform(Transform sourceTrans)
		{
			foreach (SoundGroupVariation v in Playing.ToArray())
			{
				if (v.source == sourceTrans)
				{
					v.Stop();
				}
			}
		}

		public static void FadeOutSoundGroupOfTransform(Transform sourceTrans, string sType, float fadeTime)
		{
			foreach (SoundGroupVariation v in Playing.ToArray())
			{
				if (v.source == sourceTrans && v.soundGroup == sType)
				{
					v.FadeOut(fadeTime);
				}
			}
		}
	}

	// One playing sound, on its own GameObject; destroyed when it ends or is stopped.
	public class SoundGroupVariation : MonoBehaviour
	{
		public delegate void SoundFinishedEventHandler();
		public event SoundFinishedEventHandler SoundFinished;

		public string soundGroup;
		public Transform source;
		public bool follow;
		public bool loop;
		public float volume;
		float m_fadeSpeed;

		public void AdjustVolume(float volumePercentage)
		{
			volume = volumePercentage;
		}

		internal void FadeOut(float fadeTime)
		{
			if (fadeTime <= 0f)
			{
				Stop();
				return;
			}
			m_fadeSpeed = volume / fadeTime;
		}

		internal void Stop()
		{
			enabled = false;
			MasterAudio.Playing.Remove(this);
			Destroy(gameObject);
		}

		void Update()
		{
			if (follow && source != null)
			{
				transform.position = source.position;
			}
			if (!loop)
			{
				Stop();
				if (SoundFinished != null)
				{
					SoundFinished();
				}
			}
			else if (m_fadeSpeed > 0f && (volume -= m_fadeSpeed * Time.deltaTime) <= 0f)
			{
				volume = 0f;
				Stop();
			}
		}

		void OnDestroy()
		{
			MasterAudio.Playing.Remove(this);
		}
	}

	// Plays the sound of a custom event; with no event table here, the event name is the group name.
	public class EventSounds : MonoBehaviour
	{
		public void ReceiveEvent(string customEventName, Vector3 originPoint)
		{
			MasterAudio.Play(customEventName, transform, originPoint, false, 1f);
		}
	}

	public class DynamicSoundGroupCreator : MonoBehaviour
	{
	}
}

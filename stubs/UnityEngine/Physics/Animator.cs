// Stand-in for the Unity 4 engine (UnityEngine): Animator keeping parameters and the state last played. No clips, no events.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// Held per instance id, so a clone made by Instantiate starts with fresh parameters, as in Unity.
		class Data
		{
			public int instanceId;
			public Dictionary<int, float> values = new Dictionary<int, float>();
			public Dictionary<int, string> states = new Dictionary<int, string>();
		}

		Data m_data;
		public float speed = 1f;

		Data Current
		{
			get
			{
				if (m_data == null || m_data.instanceId != GetInstanceID())
					m_data = new Data { instanceId = GetInstanceID() };
				return m_data;
			}
		}

		// CRC32 of the UTF-8 bytes.
		public static int StringToHash(string name)
		{
			uint c = ~0u;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
			{
				c ^= b;
				for (int k = 0; k < 8; k++)
					c = c >> 1 ^ (0xEDB88320u & (uint)-(int)(c & 1));
			}
			return (int)~c;
		}

		public int layerCount { get { return 1; } }

		/// <summary>
		/// Ignored in this stub, unlike Unity, which stores the weight for that layer.
		/// </summary>
		public void SetLayerWeight(int layerIndex, float weight)
		{
		}

		public float GetFloat(int id)
		{
			float v;
			return Current.values.TryGetValue(id, out v) ? v : 0f;
		}

		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public void SetFloat(int id, float value) { Current.values[id] = value; }
		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }

		// Eases toward value, reaching it after about dampTime.
		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			float c = GetFloat(id);
			SetFloat(id, dampTime > 0f ? c + (value - c) * Mathf.Min(1f, deltaTime / dampTime) : value);
		}

		public bool GetBool(string name) { return GetFloat(name) != 0f; }
		public void SetBool(int id, bool value) { SetFloat(id, value ? 1f : 0f); }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public int GetInteger(string name) { return (int)GetFloat(name); }
		public void SetInteger(string name, int value) { SetFloat(name, value); }
		/// <summary>
		/// The trigger stays set until ResetTrigger, unlike Unity, where a transition that uses a
		/// trigger also clears it.
		/// </summary>
		public void SetTrigger(string name) { SetBool(name, true); }
		public void ResetTrigger(string name) { SetBool(name, false); }
		public bool IsParameterControlledByCurve(string name) { return false; }
		public bool IsInTransition(int layerIndex) { return false; }

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Current.states[Math.Max(layer, 0)] = stateName;
		}

		/// <summary>
		/// Switches the state at once with no blend, so IsInTransition never turns true, unlike
		/// Unity, which blends over transitionDuration.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Play(stateName, layer);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string s;
			Current.states.TryGetValue(layerIndex, out s);
			return new AnimatorStateInfo { m_name = s };
		}
	}

	public struct AnimatorStateInfo
	{
		internal string m_name;

		public int nameHash { get { return m_name == null ? 0 : Animator.StringToHash("Base Layer." + m_name); } }

		public bool IsName(string name)
		{
			return m_name != null && (name == m_name || name == "Base Layer." + m_name);
		}
	}
}

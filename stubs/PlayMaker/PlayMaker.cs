// Stand-in for PlayMaker: global and per-FSM events are recorded and logged; global variables are kept by name.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public static List<string> BroadcastEvents = new List<string>();

	public static void BroadcastEvent(string fsmEventName)
	{
		BroadcastEvents.Add(fsmEventName);
		Debug.Log("PlayMaker event: " + fsmEventName);
	}

	// Events sent to this FSM alone, in order.
	public List<string> Events = new List<string>();

	public void SendEvent(string fsmEventName)
	{
		Events.Add(fsmEventName);
		Debug.Log("PlayMaker event to " + name + ": " + fsmEventName);
	}
}

public class PlayMakerGlobals
{
	static PlayMakerGlobals s_instance;
	public static PlayMakerGlobals Instance { get { return s_instance ?? (s_instance = new PlayMakerGlobals()); } }
	public FsmVariables Variables = new FsmVariables();
}

public class FsmVariables
{
	Dictionary<string, FsmString> m_strings = new Dictionary<string, FsmString>();
	Dictionary<string, FsmInt> m_ints = new Dictionary<string, FsmInt>();

	public FsmString FindFsmString(string name) { return Find(m_strings, name); }
	public FsmInt FindFsmInt(string name) { return Find(m_ints, name); }

	static T Find<T>(Dictionary<string, T> vars, string name) where T : new()
	{
		T v;
		// An unknown name gets a new variable, kept for later lookups; PlayMaker's FindFsmString
		// and FindFsmInt return null instead.
		if (!vars.TryGetValue(name, out v))
		{
			vars[name] = v = new T();
		}
		return v;
	}
}

public class FsmString
{
	public string Value = "";
}

public class FsmInt
{
	public int Value;
}

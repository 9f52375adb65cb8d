using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, fresh prefs, no default language and the secure-prefs keys that CommonSystem sets.
public abstract class Scene : IDisposable
{
	protected readonly StringWriter m_log = new StringWriter();
	readonly TextWriter m_out = Console.Out;

	protected Scene()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-test-" + Environment.ProcessId + ".txt"));
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		Util.Localization.SetDefaultLanguage(null);
		Util.SecurePlayerPrefs.keys = new string[] { "KEY_PLACEHOLDER_0", "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4" };
		Console.SetOut(m_log);
	}

	public void Dispose()
	{
		Console.SetOut(m_out);
		Engine.Clear();
	}

	// Logged text so far: the engine prints what a script logs, and the exceptions it catches as [Error].
	protected string Log { get { return m_log.ToString(); } }

	protected static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	protected static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Make(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	protected static void Run(int frames, float deltaTime = 0.02f)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame(deltaTime);
	}
}

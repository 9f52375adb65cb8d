// Stand-in for the Unity 4 engine (UnityEngine): Time, Debug and Application (levels load empty; URLs and screenshots are recorded).
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static Stopwatch s_clock = Stopwatch.StartNew();

		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; }
		/// <summary>
		/// This counts from the last Reset, which restarts the stopwatch, whereas Unity's counts
		/// from the application's start.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

		static Time()
		{
			Reset();
		}

		// FixedUpdate and physics run once a frame, so their step is this frame's scaled step.
		internal static void Step(float dt)
		{
			deltaTime = dt * timeScale;
			if (deltaTime > 0f)
				fixedDeltaTime = deltaTime;
			smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			deltaTime = smoothDeltaTime = time = timeSinceLevelLoad = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
			s_clock.Restart();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[Log] " + message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("[Warning] " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("[Error] " + message);
		}

		/// <summary>
		/// Both drawing calls do nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f)
		{
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer,
		WindowsWebPlayer,
		WindowsEditor,
		Android
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal string m_level;
		internal int m_index;
		internal bool m_additive;

		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Application
	{
		static List<AsyncOperation> s_loads = new List<AsyncOperation>();

		// Host settings: the platform (Android by default, as built) and the build's level names.
		public static RuntimePlatform platform { get; set; }
		public static string[] levelNames = new string[0];
		public static int levelCount { get { return levelNames.Length; } set { Array.Resize(ref levelNames, value); } }

		public static string loadedLevelName { get; private set; }
		// What was asked, for tests.
		public static string lastOpenedURL { get; private set; }
		public static string lastScreenshot { get; private set; }

		internal static void Reset()
		{
			s_loads.Clear();
			platform = RuntimePlatform.Android;
			levelNames = new string[0];
			loadedLevelName = "";
			lastOpenedURL = lastScreenshot = null;
		}

		static Application()
		{
			Reset();
		}

		/// <summary>
		/// This is always false here, whatever the license; Unity returns true under a Pro license.
		/// </summary>
		public static bool HasProLicense()
		{
			return false;
		}

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
		}

		public static void CaptureScreenshot(string filename)
		{
			lastScreenshot = filename;
		}

		public static void LoadLevel(string name) { Load(name, -1, false); }
		public static void LoadLevel(int index) { Load(null, index, false); }
		public static void LoadLevelAdditive(string name) { Load(name, -1, true); }
		public static void LoadLevelAdditive(int index) { Load(null, index, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return Queue(name, -1, false); }
		public static AsyncOperation LoadLevelAsync(int index) { return Queue(null, index, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Queue(name, -1, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Queue(null, index, true); }

		static AsyncOperation Queue(string name, int index, bool additive)
		{
			AsyncOperation op = new AsyncOperation { m_level = name, m_index = index, m_additive = additive };
			s_loads.Add(op);
			return op;
		}

		// At each frame start a queued load goes to 0.9, then loads and is done the frame after.
		internal static void Progress()
		{
			foreach (AsyncOperation op in s_loads.ToArray())
				if (op.progress < 0.9f)
					op.progress = 0.9f;
				else
				{
					s_loads.Remove(op);
					Load(op.m_level, op.m_index, op.m_additive);
					op.progress = 1f;
					op.isDone = true;
				}
		}

		// Scenes are not written, so a level is empty: what is not kept is destroyed (unless additive).
		static void Load(string name, int index, bool additive)
		{
			// A name not in levelNames still loads here, as an empty level with index -1, and an
			// out-of-range index loads with an empty name; Unity logs an error and loads nothing
			// for a level missing from the build.
			if (name == null)
				name = index >= 0 && index < levelNames.Length ? levelNames[index] ?? "" : "";
			else
				index = Array.IndexOf(levelNames, name);
			if (!additive)
				foreach (GameObject g in Engine.AllGameObjects())
					if ((object)g.transform.m_parent == null && !g.m_keep)
						g.Kill();
			loadedLevelName = name;
			Time.timeSinceLevelLoad = 0f;
			foreach (GameObject g in Engine.Live())
				foreach (Component c in g.m_components.ToArray())
					if (c is Behaviour && ((Behaviour)c).m_live)
						Engine.Call((Behaviour)c, "OnLevelWasLoaded", index, true);
		}
	}
}

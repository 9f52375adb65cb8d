// Stand-in for the Unity 4 engine (UnityEngine): PlayerPrefs kept in a text file ($PLAYERPREFS_FILE, else playerprefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_data;
		static string s_path;

		// Read on first use, and again when the file's path changes. A line: type, key, value (escaped).
		static Dictionary<string, object> Data
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
				if (s_data != null && path == s_path)
					return s_data;
				s_path = path;
				s_data = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3)
							continue;
						string v = Uri.UnescapeDataString(p[2]);
						s_data[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return s_data;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Data.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		/// <summary>
		/// Set calls change only the in-memory table here, and the file is written only by Save or
		/// DeleteAll, whereas Unity also writes the prefs to disk when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static void SetFloat(string key, float value) { Data[key] = value; }
		public static void SetString(string key, string value) { Data[key] = value; }

		public static bool HasKey(string key)
		{
			return Data.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Data.Clear();
			Save();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Data)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
			}
			File.WriteAllLines(s_path, lines);
		}
	}
}

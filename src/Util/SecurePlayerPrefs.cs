/*
 * Stores each int beside a check, the MD5 hash of the value's text joined with every entry of
 * keys, under key + "/check"; getters rebuild the hash from the stored value and give the default
 * when it differs.
 */
using UnityEngine;

namespace Util
{
	// PlayerPrefs に値とチェック値を保存する. チェックが合わない値はデフォルトとして読む.
	public class SecurePlayerPrefs
	{
		public static string[] keys = new string[0];

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value = PlayerPrefs.GetInt(key, defaultValue);
			return IsValid(key, value.ToString()) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.SetString(key + "/check", Check(value.ToString()));
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			// Reads 1 as true and anything else as false; a failed check gives the default as 1 or
			// 0.
			return GetInt(key, defaultValue ? 1 : 0) == 1;
		}

		public static void SetBool(string key, bool value)
		{
			// Stored as 1 or 0 through SetInt, so a bool shares the int check.
			SetInt(key, value ? 1 : 0);
		}

		public static string GetString(string key)
		{
			string value = PlayerPrefs.GetString(key, string.Empty);
			return IsValid(key, value) ? value : string.Empty;
		}

		public static float GetFloat(string key)
		{
			float value = PlayerPrefs.GetFloat(key, 0.0f);
			return IsValid(key, value.ToString()) ? value : 0.0f;
		}

		static string Check(string value)
		{
			// Changing keys changes every hash, so all values saved before read as their defaults.
			return RensaVexUtil.MD5HashString(value + string.Concat(keys));
		}

		static bool IsValid(string key, string value)
		{
			return PlayerPrefs.GetString(key + "/check", string.Empty) == Check(value);
		}
	}
}

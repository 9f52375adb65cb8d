/*
 * Reads the CSV once, on first use, into a header of language names and a map from key to row,
 * then answers texts, language lists and display names for the saved or default language.
 * ChangeLanguage saves the choice and broadcasts OnLocalize so displays redraw.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

namespace Util
{
	// Localization.csv (key, 言語ごとの列) から現在の言語の文章を返す.
	public class Localization
	{
		private static string[] m_header = null;
		private static Dictionary<string, string[]> m_table = null;
		private static string m_defaultLanguage = null;

		static void Load()
		{
			if (m_table != null)
			{
				return;
			}
			// Lines are split on every comma, so no cell can hold a comma; a later row with the
			// same key replaces an earlier one.
			string[] lines = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Util", "Localization.csv"));
			m_header = lines[0].Split(',');
			m_table = new Dictionary<string, string[]>();
			for (int i = 1; i < lines.Length; i++)
			{
				string[] row = lines[i].Split(',');
				m_table[row[0]] = row;
			}
		}

		// テーブルに無いキー(出来上がった文章も)はそのまま返す.
		public static string GetTextValue(string key)
		{
			Load();
			string[] row;
			if (!m_table.TryGetValue(key, out row))
			{
				return key;
			}
			// A language not in the header gives index -1, raised to 1, the first language column:
			// with header "key,en,ja" and language "fr", the en text is returned.
			return row[System.Math.Max(1, System.Array.IndexOf(m_header, GetLanguage()))];
		}

		public static string[] LanguageList()
		{
			Load();
			// Drops the key column: header "key,en,ja" gives en and ja.
			string[] list = new string[m_header.Length - 1];
			System.Array.Copy(m_header, 1, list, 0, list.Length);
			return list;
		}

		// 保存された言語, 無ければデフォルト(無ければ最初)の言語
		public static string GetLanguage()
		{
			string language = PlayerPrefs.GetString(PrefsKey.Config.LANGUAGE, string.Empty);
			if (string.IsNullOrEmpty(language))
			{
				// LanguageList loads the CSV when no default is set.
				language = m_defaultLanguage ?? LanguageList()[0];
			}
			return language;
		}

		public static string GetLanguageDisplayName(string language)
		{
			Load();
			// The row keyed Language holds display names; a language not in the header gives index
			// -1, which throws.
			return m_table["Language"][System.Array.IndexOf(m_header, language)];
		}

		public static void ChangeLanguage(string language)
		{
			PlayerPrefs.SetString(PrefsKey.Config.LANGUAGE, language);
			Message.Broadcast("OnLocalize");
		}

		// 言語が選ばれていない時の言語
		public static void SetDefaultLanguage(string language)
		{
			m_defaultLanguage = language;
		}

		// 初回起動はデフォルト(無ければ最初)の言語にする
		public static void CheckDefaultLanguage()
		{
			if (string.IsNullOrEmpty(PlayerPrefs.GetString(PrefsKey.Config.LANGUAGE, string.Empty)))
			{
				// With nothing saved, GetLanguage gives the default or first language; saving it
				// makes later calls skip this.
				ChangeLanguage(GetLanguage());
			}
		}
	}
}

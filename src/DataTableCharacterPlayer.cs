/*
 * Holds the scene's character table and persists each character's ownership and level, while the
 * selected index lives in plain PlayerPrefs. Every static helper locates the component with
 * FindObjectOfType, so one instance must exist in the loaded scene. Awake fills the m_info entries
 * from saved data, and the getters return those same entries. Entries with an empty m_id are
 * skipped by both load and save.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// キャラクターデータテーブル
/// </summary>
public class DataTableCharacterPlayer : MonoBehaviour {
	/// <summary>
	/// 選択中のキャラクターインデックス
	/// </summary>
	public static int CurrentCharacter {
		get {
			// Defaults to 0 when nothing is saved; the value is matched against each entry's
			// m_index, not its array position.
			return PlayerPrefs.GetInt("CurrentCharacter", 0);
		}
		set {
			PlayerPrefs.SetInt("CurrentCharacter", value);
		}
	}

	public GameObject m_shadowPrefab = null;
	public CharacterPlayerInfo[] m_info = null;

	/// <summary>
	/// ユーザーデータの読み込み
	/// </summary>
	public static void LoadUserData() {
		DataTableCharacterPlayer table = FindObjectOfType<DataTableCharacterPlayer>();
		foreach(CharacterPlayerInfo it in table.m_info) {
			if(string.IsNullOrEmpty(it.m_id)) {
				continue;
			}
			// SecurePlayerPrefsから復帰
			it.m_have = Util.SecurePlayerPrefs.GetBool("char_" + it.m_id, it.m_have);
            it.m_level = Util.SecurePlayerPrefs.GetInt("charLv_" + it.m_id, 0);
		}
	}
	/// <summary>
	/// ユーザーデータの保存
	/// </summary>
	public static void SaveUserData() {
		DataTableCharacterPlayer table = FindObjectOfType<DataTableCharacterPlayer>();
		foreach(CharacterPlayerInfo it in table.m_info) {
			if(string.IsNullOrEmpty(it.m_id)) {
				continue;
			}
			// SecurePlayerPrefsに保存
			Util.SecurePlayerPrefs.SetBool("char_" + it.m_id, it.m_have);
            Util.SecurePlayerPrefs.SetInt("charLv_" + it.m_id, it.m_level);
		}
		// Flushes once after the loop rather than once per entry.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 選択中のキャラクターのプレハブの取得
	/// </summary>
	/// <returns></returns>
	public static GameObject GetCurrentCharacterPrefab() {
		DataTableCharacterPlayer table = FindObjectOfType<DataTableCharacterPlayer>();
		int currentIndex = DataTableCharacterPlayer.CurrentCharacter;
		foreach(CharacterPlayerInfo it in table.m_info) {
			// The first entry whose m_index equals the stored selection wins; null when none
			// matches.
			if(currentIndex == it.m_index) {
				return it.m_prefab;
			}
		}
		return null;
	}
	/// <summary>
	/// 選択中のキャラクター情報の取得
	/// </summary>
	/// <returns></returns>
	public static CharacterPlayerInfo GetCurrentCharacterPlayerInfo() {
		DataTableCharacterPlayer table = FindObjectOfType<DataTableCharacterPlayer>();
		int currentIndex = DataTableCharacterPlayer.CurrentCharacter;
		foreach(CharacterPlayerInfo it in table.m_info) {
			if(currentIndex == it.m_index) {
				return it;
			}
		}
		return null;
	}
	/// <summary>
	/// キャラクターのリストを取得
	/// </summary>
	/// <returns></returns>
	public static string[] GetListPopup() {
		DataTableCharacterPlayer table = FindObjectOfType<DataTableCharacterPlayer>();
		List<string> list = new List<string>();
		foreach(CharacterPlayerInfo it in table.m_info) {
			// Blank ids are kept, so the list matches m_info in length and order.
			list.Add(it.m_id);
		}
		return list.ToArray();
	}
	/// <summary>
	/// キャラクター情報の取得
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public static CharacterPlayerInfo GetCharacterPlayerInfo(string id) {
		// Null or empty ids return before the scene search, so they never match the blank entries.
		if(string.IsNullOrEmpty(id)) {
			return null;
		}
		DataTableCharacterPlayer table = FindObjectOfType<DataTableCharacterPlayer>();
		foreach(CharacterPlayerInfo it in table.m_info) {
			if(it.m_id == id) {
				return it;
			}
		}
		return null;
	}

	/// <summary>
	/// データテーブルの取得
	/// </summary>
	/// <returns></returns>
	public static DataTableCharacterPlayer FindObject() {
		return FindObjectOfType<DataTableCharacterPlayer>();
	}

	// Use this for initialization
	void Awake () {
		// Loading in Awake lets other components' Start see a table already restored from saved
		// data.
		LoadUserData();
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}

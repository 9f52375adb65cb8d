/*
 * Holds stage definitions and persists each stage's lock and clear flags in PlayerPrefs under
 * "lock_" and "clear_" plus its id. Awake publishes the component as the static Instance, and
 * Start sets Game.LastStage from the table. An entry with an empty name ends the last-stage and
 * current-stage scans, and entries with an id of 0 or below are skipped by load and save.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// ステージのデータ
/// </summary>
[System.Serializable]
public class StageInfo {
	/// <summary>
	/// ステージID
	/// </summary>
	public int m_id = 0;
	/// <summary>
	/// テキスト参照キー
	/// </summary>
	public string m_name = string.Empty;
	/// <summary>
	/// コメント
	/// </summary>
	public string m_comment = string.Empty;
	/// <summary>
	/// ロードするシーンの名前
	/// </summary>
	public string m_sceneName = string.Empty;
	/// <summary>
	/// マップ上の位置
	/// </summary>
	public float m_mapX = 0;
	public float m_mapY = 0;
    public float m_mapZ = 0;
	/// <summary>
	/// ステージタイプ
	/// </summary>
	public StageType m_type = StageType.Normal;
	/// <summary>
	/// クリアフラグ
	/// </summary>
	public bool m_clear = false;

	/// <summary>
	/// ロックフラグ
	/// </summary>
	public bool m_lock = true;

	/// <summary>
	/// 名称を返す
	/// </summary>
	/// <returns></returns>
	public string GetName() {
		if(string.IsNullOrEmpty(m_name)) {
			return string.Empty;
		}
		// m_name is a localization key, not display text.
		return Util.Localization.GetTextValue(m_name);
	}
}

/// <summary>
/// ステージのデータテーブル
/// </summary>
public class DataTableStage : MonoBehaviour {
	public StageInfo[] m_info = null;

	public static DataTableStage Instance = null;

	void Awake() {
		Instance = this;
	}
	/// <summary>
	/// ステージ情報を取得
	/// </summary>
	/// <param name="stageId"></param>
	/// <returns></returns>
	public StageInfo GetStageInfo(int stageId) {
		foreach(StageInfo it in m_info) {
			if(it.m_id == stageId) {
				return it;
			}
		}
		return null;
	}

	public string[] GetStageSceneNameList() {
		return m_info.Select(info => info.m_sceneName).ToArray();
	}

	public int GetLastStageIndex() {
		int stageIndex = 0;
		foreach(StageInfo it in m_info) {
			if(string.IsNullOrEmpty(it.m_name)) {
				// Yields one past the id of the last named stage before the first unnamed one;
				// e.g. ids 1 to 3 named and 4 unnamed gives 4.
				return stageIndex;
			}
			stageIndex = it.m_id + 1;
		}
		return stageIndex;
	}
	public int GetCurrentStageIndex() {
		int stageIndex = 0;
		foreach(StageInfo it in m_info) {
			if(string.IsNullOrEmpty(it.m_name)) {
				break;
			}
			if(false == it.m_clear) {
				break;
			}
			// Follows the leading run of cleared, named stages; e.g. 1 and 2 cleared and 3 not
			// gives 2-1 = 1. With none cleared it stays 0, and the clamp below stops an id 0 entry
			// giving -1.
			stageIndex = it.m_id - 1;
		}
		if(stageIndex < 0) {
			stageIndex = 0;
		}
		return stageIndex;
	}
	public void LoadUserData() {
		PlayerPrefs.Save();
		foreach(StageInfo it in m_info) {
			if(it.m_id > 0) {
				// 1stステージはロックしない.
				if(it.m_id == 1) {
					it.m_lock = false;
				} else {
					// Stages with no saved value default to locked, and below to not cleared.
					it.m_lock = PlayerPrefs.GetInt("lock_" + it.m_id, 1) == 1 ? true : false;
				}
				it.m_clear = PlayerPrefs.GetInt("clear_" + it.m_id, 0) == 1 ? true : false;
			}
		}
	}
	public void SaveUserData() {
		foreach(StageInfo it in m_info) {
			if(it.m_id > 0) {
				PlayerPrefs.SetInt("lock_" + it.m_id, it.m_lock ? 1 : 0);
				PlayerPrefs.SetInt("clear_" + it.m_id, it.m_clear ? 1 : 0);
			}
		}
		PlayerPrefs.Save();
	}

	// Use this for initialization
	void Start () {
		// Runs in Start, after Awake has set Instance.
		Game.LastStage = GetLastStageIndex();
	}
}

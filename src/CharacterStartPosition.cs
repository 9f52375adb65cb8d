/*
 * Spawns the selected player character prefab at this transform in Start and broadcasts
 * "OnPlayerSelected" with the new object. In Update, per-entry test keys swap the character for
 * another table entry at the same pose, and R moves it back to this spawn point. The current
 * instance is kept in m_currentCharacter, and every swap writes the chosen index back to
 * DataTableCharacterPlayer.CurrentCharacter.
 */
using UnityEngine;

public class CharacterStartPosition : MonoBehaviour {
	private DataTableCharacterPlayer m_data;
	private GameObject m_currentCharacter;

	public bool m_showGizmo = true;
	public bool m_testCharChange = true;
	public bool m_charSave = true;

	private void Start () {
		int curSelectedChar = DataTableCharacterPlayer.CurrentCharacter;

		m_data = FindObjectOfType(typeof(DataTableCharacterPlayer)) as DataTableCharacterPlayer;

		// 선택한 캐릭터 생성.
		foreach (CharacterPlayerInfo one in m_data.m_info) {
			// The first entry with a matching m_index is spawned. If none matches, nothing is
			// spawned and m_currentCharacter stays null.
			if (curSelectedChar == one.m_index) {
				// 생성.
				m_currentCharacter = Instantiate(one.m_prefab, this.transform.position, this.transform.rotation) as GameObject;
				Util.Message.Broadcast("OnPlayerSelected", m_currentCharacter);
				break;
			}
		}
	}

	private void Update() {
		if (m_testCharChange == false)
			return;

		if (Input.GetKeyDown(KeyCode.R)) {
			m_currentCharacter.transform.position = this.transform.position;
		}

		foreach (CharacterPlayerInfo one in m_data.m_info) {
			if (Input.GetKeyDown(one.m_testKey)) {
				// Entries flagged m_testControl also need LeftControl held. The return after a
				// swap limits it to one change per frame.
				if (one.m_testControl && !Input.GetKey(KeyCode.LeftControl)) {
					continue;
				}

				SetChangeCharacterPlayer(one);

				return;
			}
		}
	}

	public void SetChangeCharacterPlayer(CharacterPlayerInfo info) {
		// 생성.
		GameObject newChar = Instantiate(info.m_prefab, m_currentCharacter.transform.position, m_currentCharacter.transform.rotation) as GameObject;

		// m_currentCharacter 삭제.
		Destroy(m_currentCharacter);

		m_currentCharacter = newChar;
		Util.Message.Broadcast("OnPlayerSelected", m_currentCharacter);

		DataTableCharacterPlayer.CurrentCharacter = info.m_index;
	}

	private void OnDrawGizmos() {
		if (m_showGizmo == false)
			return;

		Gizmos.color = Color.green;
		Gizmos.DrawSphere(this.transform.position, 0.4f);

		Gizmos.color = Color.red;
		Gizmos.DrawRay(this.transform.position, this.transform.forward);
	}
}

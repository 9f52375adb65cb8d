/*
 * Debug window for the current player character that shows its stats and steps its level with
 * buttons or the minus and equals keys. With the Character toggle on, it lists every table entry
 * with an ownership checkbox and stats computed at the current player's level. Level and ownership
 * changes are saved at once, and choosing an entry or changing level respawns the character
 * through the scene's CharacterStartPosition.
 */
using UnityEngine;

public class DebugTool_Character : DebugTool {
	bool m_character = false;

	Vector2 m_scroll = Vector2.zero;

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Minus)) {
			ChangeCharacterLevel(-1);
		}
		if(Input.GetKeyDown(KeyCode.Equals)) {
			ChangeCharacterLevel(+1);
		}
	}

	void OnGUI() {
		Window("Character", OnWindow);
	}

	void OnWindow(int windowID) {
		// Read once so the list below computes every entry's stats at the current player's level,
		// not at each entry's own level.
		int level = Player.CurrentPlayer.m_level;

		m_buttonSY = 20;
		GUILayout.BeginHorizontal();
		if(Button("<", GUILayout.ExpandWidth(false))) {
			ChangeCharacterLevel(-1);
		}
		Label("Lv:" + Player.CurrentPlayer.m_level);
		if(Button(">", GUILayout.ExpandWidth(false))) {
			ChangeCharacterLevel(+1);
		}
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		Label("hp\n" + Player.CurrentPlayer.m_maxHP);
		Label("atk\n" + Player.CurrentPlayer.m_atk);
		Label("mov\n" + Player.CurrentPlayer.m_mov);
		Label("turn\n" + Player.CurrentPlayer.m_turn);
		Label("jmp\n" + Player.CurrentPlayer.m_jump);
		Label("slop\n" + Player.CurrentPlayer.m_slop);
		Label("IDst\n" + Player.CurrentPlayer.m_itemDist);
		Label("bous\n" + Player.CurrentPlayer.m_goldBonus);
		Label("cost\n" + Player.CurrentPlayer.m_upCost);
		GUILayout.EndHorizontal();

		bool character = GUILayout.Toggle(m_character, "Character");
		if(character != m_character) {
			m_character = character;
			if(false == m_character) {
				// Shrinks the window again once the list is hidden.
				ResizeWindow();
			}
		}
		if(m_character) {
			m_scroll = GUILayout.BeginScrollView(m_scroll, GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true), GUILayout.Width(250), GUILayout.Height(500));

			// ---------------------------------
			// キャラ一覧.
			// ---------------------------------
			DataTableCharacterPlayer table = FindObjectOfType<DataTableCharacterPlayer>();
			if(table != null) {
				foreach(CharacterPlayerInfo info in table.m_info) {
					GUILayout.BeginHorizontal();
					bool have = GUILayout.Toggle(info.m_have, "", GUILayout.ExpandWidth(false));
					// Saving only on change keeps OnGUI, which runs several times a frame, from
					// writing prefs on every pass.
					if(have != info.m_have) {
						info.m_have = have;
						DataTableCharacterPlayer.SaveUserData();
					}
					if(Button(info.m_id + "(" + info.m_level + ")", GUILayout.ExpandWidth(true))) {
						RecreateCharacter(info);
					}
					GUILayout.EndHorizontal();

					GUILayout.BeginHorizontal();
					Label("hp\n" + info.m_parameters.GetHP(level));
					Label("atk\n" + info.m_parameters.GetAtk(level));
					Label("mov\n" + info.m_parameters.GetMoveSpeed(level));
					Label("turn\n" + info.m_parameters.GetTurnSpeed(level));
					Label("jmp\n" + info.m_parameters.GetJumpPower(level));
					Label("slop\n" + info.m_parameters.GetSlopeAngle(level));
					Label("dist\n" + info.m_parameters.GetItemDistance(level));
					Label("bous\n" + info.m_parameters.GetGoldBonus(level));
					Label("cost\n" + info.m_parameters.GetUpgradeCost(level));
					GUILayout.EndHorizontal();
				}
			}
			GUILayout.EndScrollView();
		}
		DragWindow();
	}
	void RecreateCharacter(CharacterPlayerInfo info) {
		CharacterStartPosition start = FindObjectOfType<CharacterStartPosition>();
		if(start != null) {
			start.SetChangeCharacterPlayer(info);
		}
	}
	void ChangeCharacterLevel(int delta) {
		CharacterPlayerInfo info = DataTableCharacterPlayer.GetCurrentCharacterPlayerInfo();
		int level = info.m_level;
		level += delta;
		// Kept within 0 to m_maxLv; e.g. level 0 with delta -1 stays 0. Save and recreate still
		// run when the level is unchanged.
		level = Mathf.Clamp(level, 0, info.m_parameters.m_maxLv);
		info.m_level = level;

		DataTableCharacterPlayer.SaveUserData();
		// Rebuilds the character from the updated info.
		RecreateCharacter(info);
	}
}

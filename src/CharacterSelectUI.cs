/*
 * One entry in a character list: SetupUI must run before any click, since it stores the info both
 * click handlers read and fills the icon, name and level children.
 */
using UnityEngine;

// ワールドマップのキャラクター一覧の一つ. クリックで購入(未所持)かアップグレード(所持)の画面を出す.
public class CharacterSelectUI : MonoBehaviour
{
	private CharacterPlayerInfo m_info = null;

	public void SetupUI(CharacterPlayerInfo info)
	{
		m_info = info;
		Util.Node.FindChildComponent<UISprite>(gameObject, "Sprite(Icon)").spriteName = info.m_iconName;
		Util.Node.FindChildComponent<UILocalizeEx>(gameObject, "Label(Name)").SetKey(info.m_nameId);
		// m_level 0 shows as "LV 1".
		Util.Node.FindChildComponent<UILabel>(gameObject, "Label(Level)").text = "LV " + (info.m_level + 1);
	}

	// 所持しているキャラクターを選択中にする
	public void OnClickSelect()
	{
		if (m_info.m_have)
		{
			DataTableCharacterPlayer.CurrentCharacter = m_info.m_index;
		}
	}

	void OnClick()
	{
		// The box opens for owned and unowned characters alike; m_have tells it which.
		BuyMessageBox.Show(m_info, m_info.m_have);
	}
}

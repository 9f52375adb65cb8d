/*
 * Writes a key's text in the current language to this object's UILabel; null keys are skipped.
 */
using UnityEngine;

// UILabel にキーのテキストを現在の言語で表示する. 言語が変わると OnLocalize で表示し直す.
public class UILocalizeEx : MonoBehaviour
{
	private string m_key = null;

	public void SetKey(string key)
	{
		m_key = key;
		OnLocalize();
	}

	void OnLocalize()
	{
		if (m_key != null)
		{
			GetComponent<UILabel>().text = Util.Localization.GetTextValue(m_key);
		}
	}
}

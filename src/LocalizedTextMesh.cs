/*
 * Shows a key's text in the current language on this object's TextMesh; SetKey and localizedKey
 * both redraw at once, and a null key leaves the text untouched.
 */
using UnityEngine;

// TextMesh にキーのテキストを現在の言語で表示する. 言語が変わると OnLocalize で表示し直す.
public class LocalizedTextMesh : MonoBehaviour
{
	private string m_key = null;

	public string localizedKey
	{
		get { return m_key; }
		set { SetKey(value); }
	}

	public void SetKey(string key)
	{
		m_key = key;
		OnLocalize();
	}

	void OnLocalize()
	{
		if (m_key != null)
		{
			GetComponent<TextMesh>().text = Util.Localization.GetTextValue(m_key);
		}
	}
}

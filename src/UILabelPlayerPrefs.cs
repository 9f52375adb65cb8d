/*
 * Shows a stored preference as text on this object's UILabel once at start. The value is read as a
 * string, int or float from Util.SecurePlayerPrefs when m_secure is set, and from plain
 * PlayerPrefs otherwise.
 */
using UnityEngine;

public class UILabelPlayerPrefs : MonoBehaviour
{
	public string m_key;
	public ValueType m_type;
	public bool m_secure = true;

	private UILabel m_label;

	public enum ValueType
	{
		String,
		Int,
		Float,
	}

	// Use this for initialization
	void Start ()
	{
		OnUpdateUI();
	}

	void OnUpdateUI()
	{
		m_label = GetComponent<UILabel>();

		switch(m_type)
		{
		case ValueType.String:
			m_label.text = m_secure == true ? Util.SecurePlayerPrefs.GetString(m_key) : PlayerPrefs.GetString(m_key, string.Empty);
			break;
			
		case ValueType.Int:
			// Prefixing string.Empty turns the number into text, so 5 shows as "5"; a missing
			// plain key shows "0".
			m_label.text = m_secure == true ? string.Empty + Util.SecurePlayerPrefs.GetInt(m_key) : string.Empty + PlayerPrefs.GetInt(m_key, 0);
			break;
			
		case ValueType.Float:
			m_label.text = m_secure == true ? string.Empty + Util.SecurePlayerPrefs.GetFloat(m_key) : string.Empty + PlayerPrefs.GetFloat(m_key, 0.0f);
			break;
		}
	}
}

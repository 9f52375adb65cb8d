/*
 * On click, opens the Android URL when running on Android and that URL is set; otherwise it opens
 * the general URL. An empty URL opens nothing.
 */
using UnityEngine;

public class UIButtonOpenURL : MonoBehaviour
{
	public string m_url = string.Empty;
	public string m_urlAndroid = string.Empty;

	void OnClick()
	{
		if (Application.platform == RuntimePlatform.Android
		    && !string.IsNullOrEmpty(m_urlAndroid))
		{
			Application.OpenURL(m_urlAndroid);
		}
		else if (!string.IsNullOrEmpty(m_url))
		{
			Application.OpenURL(m_url);
		}
	}
}

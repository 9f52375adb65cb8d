/*
 * Fills the popup list with the display names of the available languages and preselects the
 * current one. When the selection changes, ChangedLanguage maps the shown name back to its
 * language, then applies it, sets it as default and saves it to PlayerPrefs. Finally it broadcasts
 * OnLocalize so that listening widgets refresh.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
public class UIPopupListLanguage : MonoBehaviour {

	private UIPopupList m_popupList;

	// Use this for initialization
	void Start ()
	{
		Util.Localization.CheckDefaultLanguage();
		
		m_popupList = GetComponent<UIPopupList>();
		// Clearing first drops any items set in the scene, so the list holds only languages from
		// Util.Localization.
		m_popupList.items.Clear();
		
		string[] languageList = Util.Localization.LanguageList();
		string currentLanguage = Util.Localization.GetLanguage();
		
		foreach(string language in languageList)
		{
			string languageDisplayName = Util.Localization.GetLanguageDisplayName(language);
			
			if (language == currentLanguage)
			{
				m_popupList.value = languageDisplayName;
			}
			
			m_popupList.items.Add(languageDisplayName);
		}
	}

	public void ChangedLanguage()
	{
		string displayName = m_popupList.value;

		string[] languageList = Util.Localization.LanguageList();
		
		foreach(string language in languageList)
		{
			// The loop does not stop at the first match, so every language with this display name
			// is applied in list order.
			if (displayName == Util.Localization.GetLanguageDisplayName(language))
			{
				Util.Localization.ChangeLanguage(language);
				Util.Localization.SetDefaultLanguage(language);

				PlayerPrefs.SetString(Util.PrefsKey.Config.LANGUAGE, language);

				Util.Message.Broadcast("OnLocalize");
			}
		}
	}
}

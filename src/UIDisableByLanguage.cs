/*
 * Sets this object active or inactive when the current language equals, or differs from,
 * m_language, checked at start and on each OnLocalize broadcast.
 */
using UnityEngine;

public class UIDisableByLanguage : MonoBehaviour {

	public string m_language;

	public Compare m_compare = Compare.Equal;
	public Func m_func = Func.Enable;

	public enum Compare
	{
		Equal,
		NotEqual,
	}

	public enum Func
	{
		Enable,
		Disable,
	}

	void Start ()
	{
		Check();
	}
	
	// Broadcast when the localization language changes
	void OnLocalize()
	{
		Check();
	}
	
	void Check()
	{
		string language = Util.Localization.GetLanguage();
		
		if (string.IsNullOrEmpty(language))
		{
			// With no current language the object is always deactivated, whatever the settings.
			gameObject.SetActive(false);
		}
		else
		{
			// When the comparison does not hold, the active state is left as it is.
			if (m_compare == Compare.Equal && m_language == language)
			{
				SetFunc();
			}
			else if (m_compare == Compare.NotEqual && m_language != language)
			{
				SetFunc();
			}
		}
	}

	void SetFunc()
	{
		gameObject.SetActive(m_func == Func.Enable);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

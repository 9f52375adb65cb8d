/*
 * Tests the message box and localization against a hand-built UI. Box makes a Panel holding
 * labelled parts, MessageBox.Show fills them and toggles the buttons, and MsgReceiver records
 * which callback name was sent. Language changes are checked on labels, text meshes,
 * language-gated objects and the saved preference.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Appends a letter for each callback it receives, so the test can read the call order from got.
/// </summary>
public class MsgReceiver : MonoBehaviour
{
	public string got = "";

	void Yes()
	{
		got += "Y";
	}

	void No()
	{
		got += "N";
	}

	void OnClick()
	{
		got += "C";
	}
}

public class MessageTests : Scene
{
	internal const string MsgParts = "Label(Title) Label(Message) Button(Ok) Button(Yes) Button(Close) Label(Ok) Label(Yes) Label(Close)";

	/// <summary>
	/// Switches to English, then builds a Panel under an object named after t, with one child per
	/// part name. Each child carries label, localizer, sprite and format components, and each
	/// format is set to the same fixed pattern.
	/// </summary>
	internal static GameObject Box(Type t, string parts)
	{
		Util.Localization.ChangeLanguage("English");
		GameObject panel = Child(Make(t.Name, t), "Panel");
		foreach (string n in parts.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			UILabelFormat f = Child(panel, n, typeof(UILabel), typeof(UILocalizeEx), typeof(UISprite), typeof(UILabelFormat)).GetComponent<UILabelFormat>();
			f.m_format = "{0}{1}{2}";
			f.m_format2 = "{0}";
		}
		return panel;
	}

	/// <summary>
	/// Reads the text of the named child label under p.
	/// </summary>
	internal static string Text(GameObject p, string n)
	{
		return Util.Node.FindChildComponent<UILabel>(p, n).text;
	}

	static bool On(GameObject p, string n)
	{
		return Util.Node.FindChild(p, n).activeSelf;
	}

	// Localized title and message, the OK button, its callback, and the Japanese text after a change.
	[Fact]
	public void MessageBoxShows()
	{
		GameObject p = Box(typeof(MessageBox), MsgParts);
		MsgReceiver rx = Make("Rx", typeof(MsgReceiver)).GetComponent<MsgReceiver>();
		// Title and message are localization keys, the third argument is the OK label and the
		// fourth is the callback, so OK appends Y.
		MessageBox.Show("Msg/Purchase", "Msg/PaymentCanceled", "OK", "Yes");
		Assert.Equal("Purchase", Text(p, "Label(Title)"));
		Assert.Equal("The payment was canceled.", Text(p, "Label(Message)"));
		Assert.Equal("OK", Text(p, "Label(Ok)"));
		Assert.True(On(p, "Button(Ok)"));
		Assert.False(On(p, "Button(Yes)") || On(p, "Button(Close)"));
		MessageBox.Instance.OnSelectOK();
		Assert.Equal("Y", rx.got);
		// Changing the language updates the title that is already shown.
		Util.Localization.ChangeLanguage("Japanese");
		Assert.Equal("購入", Text(p, "Label(Title)"));
	}

	// MessageBox: Yes/Close with both callbacks; no buttons given shows OK alone and clears the old callbacks.
	[Fact]
	public void MessageBoxButtons()
	{
		GameObject p = Box(typeof(MessageBox), MsgParts);
		MsgReceiver rx = Make("Rx", typeof(MsgReceiver)).GetComponent<MsgReceiver>();
		// With two label and callback pairs, the Yes and Close buttons replace OK; Cancel sends No
		// and OK sends Yes, which gives NY.
		MessageBox.Show("a", "b", "Button/Yes", "Yes", "Button/No", "No");
		Assert.False(On(p, "Button(Ok)"));
		Assert.True(On(p, "Button(Yes)") && On(p, "Button(Close)"));
		Assert.Equal("Yes", Text(p, "Label(Yes)"));
		Assert.Equal("No", Text(p, "Label(Close)"));
		MessageBox.Instance.OnSelectCancel();
		MessageBox.Instance.OnSelectOK();
		Assert.Equal("NY", rx.got);
		// Showing again with no buttons brings back OK alone, and neither button sends the earlier
		// callbacks.
		MessageBox.Show("a", "b");
		Assert.True(On(p, "Button(Ok)"));
		Assert.False(On(p, "Button(Yes)") || On(p, "Button(Close)"));
		MessageBox.Instance.OnSelectOK();
		MessageBox.Instance.OnSelectCancel();
		Assert.Equal("NY", rx.got);
	}

	// On a first start the default language shows parts by language; the languages listed, a change applied to labels and text meshes and saved.
	[Fact]
	public void Languages()
	{
		UILabel l = Make("L", typeof(UILabel), typeof(UILocalizeEx)).GetComponent<UILabel>();
		l.GetComponent<UILocalizeEx>().SetKey("Button/Yes");
		TextMesh m = Make("M", typeof(TextMesh), typeof(LocalizedTextMesh)).GetComponent<TextMesh>();
		m.GetComponent<LocalizedTextMesh>().localizedKey = "SelectMap/Locked";
		UIDisableByLanguage en = Make("En", typeof(UIDisableByLanguage)).GetComponent<UIDisableByLanguage>();
		UIDisableByLanguage ja = Make("Ja", typeof(UIDisableByLanguage)).GetComponent<UIDisableByLanguage>();
		en.m_language = "English";
		ja.m_language = "Japanese";
		// With NotEqual and Disable, each object is turned off while the current language differs
		// from its own.
		en.m_compare = ja.m_compare = UIDisableByLanguage.Compare.NotEqual;
		en.m_func = ja.m_func = UIDisableByLanguage.Func.Disable;
		GameObject pl = Make("Lang", typeof(UIPopupListLanguage));
		UIPopupList list = pl.GetComponent<UIPopupList>();
		list.onChange.Add(new EventDelegate(pl.GetComponent<UIPopupListLanguage>(), "ChangedLanguage"));
		Run(1);
		// On a first start English is the default, listed beside Japanese under its native name.
		Assert.Equal(new[] { "English", "日本語" }, list.items);
		Assert.Equal("English", list.value);
		Assert.Equal("Yes", l.text);
		Assert.True(en.gameObject.activeSelf);
		Assert.False(ja.gameObject.activeSelf);
		// Setting the list value calls ChangedLanguage, which relabels the text, saves
		// GAME/LANGUAGE and disables the English-only object.
		list.value = "日本語";
		Assert.Equal("はい", l.text);
		Assert.Equal("ロック中", m.text);
		Assert.Equal("Japanese", PlayerPrefs.GetString("GAME/LANGUAGE"));
		Assert.False(en.gameObject.activeSelf);
	}

	// Localization: a key the table lacks, or a finished text, comes back as it is.
	[Fact]
	public void LocalizationFallsBack()
	{
		Util.Localization.ChangeLanguage("Japanese");
		// A text that is not found as a key comes back unchanged.
		Assert.Equal("+100", Util.Localization.GetTextValue("+100"));
	}
}

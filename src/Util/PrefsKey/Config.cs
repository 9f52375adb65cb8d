/*
 * Builds settings key strings by prefixing each name with App.TITLE and a slash, for example
 * GAME/LANGUAGE.
 */
using UnityEngine;

namespace Util.PrefsKey{
public class App{
	public const	string TITLE = "GAME";
}	//	App

public class Config{
	public const string BGM_VOLUME = App.TITLE + "/" + "BGM_VOLUME";	//	0~1
	public const string SOUND_VOLUME = App.TITLE + "/" + "SOUND_VOLUME";

	public const string LANGUAGE = App.TITLE + "/" + "LANGUAGE";
}	//	Config
}	//	namespace Util.PrefsKey

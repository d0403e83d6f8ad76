using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, read from Resources/Localization.txt: a header line "key EN CN" and
/// then one line a key, the columns split by tabs. The language chosen is kept in the prefs under
/// "Language".
/// </summary>
public static class Localization {

	public static string language;
	static string[] languages;
	static Dictionary<string, string[]> texts;

	/// <summary>
	/// The text for the key in the current language, or the key itself when the table has none.
	/// </summary>
	public static string GetText (string key) {
		if (texts == null) {
			Load ();
		}
		string[] row;
		int column = System.Array.IndexOf (languages, Current ());
		if (key != null && texts.TryGetValue (key, out row) && column > 0 && column < row.Length && row [column] != string.Empty) {
			return row [column];
		}
		return key;
	}

	public static void SetLanguage (string code) {
		language = code;
	}

	/// <summary>
	/// Keeps the current language in the prefs, so a restart uses it again.
	/// </summary>
	public static void SaveLanguage () {
		PlayerPrefs.SetString ("Language", Current ());
	}

	/// <summary>
	/// The language set, or else the one kept in the prefs (English when none is).
	/// </summary>
	static string Current () {
		if (language == null) {
			language = PlayerPrefs.GetString ("Language", "EN");
		}
		return language;
	}

	static void Load () {
		texts = new Dictionary<string, string[]> ();
		string[] lines = Resources.Load<TextAsset> ("Localization").text.Replace ("\r", "").Split ('\n');
		languages = lines [0].Split ('\t');
		for (int i = 1; i < lines.Length; i++) {
			string[] row = lines [i].Split ('\t');
			if (row [0] != string.Empty) {
				texts [row [0]] = row;
			}
		}
	}
}

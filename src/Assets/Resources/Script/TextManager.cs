/*
 * Loads one language's lines from a text file into static dictionaries and answers key lookups
 * against them. LoadLanguage must run before GetText finds anything: until then _texts is empty
 * and _defaultTexts null, so every non-empty key comes back unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

// The text table of a language is the file Resources/Text/<language>.txt:
// one "key<TAB>text" a line (UTF-8). A key missing in the language falls back to English, then to the key itself.
public sealed class TextManager {
	const string TEXT_FOLDER = "Text";
	const string DEFAULT_LANGUAGE = "English";

	static Dictionary<string, string> _texts = new Dictionary<string, string>();
	static Dictionary<string, string> _defaultTexts = null;

	public static void LoadLanguage(string languageName) {
		_defaultTexts = ReadTable(DEFAULT_LANGUAGE);
		// For English both fields point at one dictionary, so the fallback lookup in GetText only
		// repeats the first one.
		if (languageName == DEFAULT_LANGUAGE) {
			_texts = _defaultTexts;
		}
		else {
			_texts = ReadTable(languageName);
		}
	}

	public static string GetText(string key) {
		if (string.IsNullOrEmpty(key)) {
			return string.Empty;
		}

		string text;
		if (_texts.TryGetValue(key, out text)) {
			return text;
		}
		if (_defaultTexts != null && _defaultTexts.TryGetValue(key, out text)) {
			return text;
		}
		return key;
	}

	static Dictionary<string, string> ReadTable(string languageName) {
		Dictionary<string, string> table = new Dictionary<string, string>();
		string path = Path.Combine(Path.Combine(EngineHost.resourcesPath, TEXT_FOLDER), languageName + ".txt");
		if (!File.Exists(path)) {
			CRLog.Error("TextManager: no text table " + path);
			return table;
		}

		string[] lines = File.ReadAllLines(path, Encoding.UTF8);
		for (int i = 0, icount = lines.Length; i < icount; ++i) {
			string line = lines[i];
			int tab = line.IndexOf('\t');
			// A line with no tab, or one starting with a tab (an empty key), is skipped; a later
			// duplicate key overwrites an earlier one.
			if (tab <= 0) {
				continue;
			}
			table[line.Substring(0, tab)] = line.Substring(tab + 1);
		}
		return table;
	}
}

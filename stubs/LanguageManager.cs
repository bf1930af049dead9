// Replaces the SmartLocalization plug-in, written from Menu's calls. The game's texts are read
// from Texts.tsv beside the program: a line a language, its code first, then a text for each key
// named in the first line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SmartLocalization {
	public class SmartCultureInfo {
		public string languageCode;
	}

	public class LanguageManager {
		private static LanguageManager instance;
		private Dictionary<string, Dictionary<string, string>> languages = new Dictionary<string, Dictionary<string, string>>();
		private Dictionary<string, string> current;

		public static LanguageManager Instance {
			get {
				if (instance == null)
					instance = new LanguageManager();
				return instance;
			}
		}

		LanguageManager () {
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Texts.tsv"));
			string[] keys = lines[0].Split('\t');
			for (int i = 1; i < lines.Length; i++) {
				string[] cells = lines[i].Split('\t');
				Dictionary<string, string> texts = new Dictionary<string, string>();
				for (int k = 1; k < cells.Length; k++)
					texts[keys[k]] = cells[k];
				languages[cells[0]] = texts;
			}
			current = languages["en"];
		}

		// The system's language, supported or not; Chinese and Norwegian go by the codes the game's texts use.
		public SmartCultureInfo GetSupportedSystemLanguage () {
			string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			if (code == "zh")
				code = "zh-CHS";
			else if (code == "nb" || code == "nn")
				code = "no";
			return new SmartCultureInfo { languageCode = code };
		}

		public bool IsLanguageSupported (string languageCode) {
			return languages.ContainsKey(languageCode);
		}

		public void ChangeLanguage (string languageCode) {
			if (IsLanguageSupported(languageCode))
				current = languages[languageCode];
		}

		public string GetTextValue (string key) {
			return current[key];
		}
	}
}

// Replaces the ArabicSupport plug-in, written from Menu's calls: shapes Arabic and Farsi letters
// into their joined presentation forms and reverses the line, for a left-to-right TextMesh.
using System;
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport {
	public class ArabicFixer {
		// Each letter's forms: isolated, final, initial, medial. A letter that joins only the one
		// before it repeats its first two; hamza joins neither.
		private static Dictionary<char, char[]> forms = new Dictionary<char, char[]>();
		private const string alefs = "\u0622\u0623\u0625\u0627";

		static ArabicFixer () {
			// U+0621..U+064A take 1, 2 or 4 forms each, in order from U+FE80.
			string counts = "122224242444442222444444440000004444444224";
			int form = 0xFE80;
			for (int i = 0; i < counts.Length; i++) {
				Add((char)(0x0621 + i), form, counts[i] - '0');
				form += counts[i] - '0';
			}
			Add('\u067E', 0xFB56, 4);
			Add('\u0686', 0xFB7A, 4);
			Add('\u0698', 0xFB8A, 2);
			Add('\u06A9', 0xFB8E, 4);
			Add('\u06AF', 0xFB92, 4);
			Add('\u06CC', 0xFBFC, 4);
		}

		static void Add (char letter, int first, int count) {
			if (count == 0)
				return;
			char[] f = new char[4];
			for (int k = 0; k < 4; k++)
				f[k] = (char)(first + k % count);
			forms[letter] = f;
		}

		static bool Joins (int index, string text, int form) {
			char[] f;
			return index >= 0 && index < text.Length && forms.TryGetValue(text[index], out f) && f[form] != f[0];
		}

		public static string Fix (string text) {
			StringBuilder shaped = new StringBuilder();
			bool arabic = false;
			for (int i = 0; i < text.Length; i++) {
				char[] f;
				if (!forms.TryGetValue(text[i], out f)) {
					shaped.Append(text[i]);
					continue;
				}
				arabic = true;
				int before = Joins(i - 1, text, 2) ? 1 : 0;
				int alef = i + 1 < text.Length ? alefs.IndexOf(text[i + 1]) : -1;
				if (text[i] == '\u0644' && alef >= 0) {
					// Lam then alef: one ligature, which joins nothing after it.
					shaped.Append((char)(0xFEF5 + 2 * alef + before));
					i++;
				}
				else {
					shaped.Append(f[before + (Joins(i + 1, text, 1) ? 2 : 0)]);
				}
			}
			if (!arabic)
				return text;
			char[] line = shaped.ToString().ToCharArray();
			Array.Reverse(line);
			return new string(line);
		}
	}
}

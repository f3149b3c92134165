// Stand-in for SmartLocalization.LanguageManager: the texts of one language, read from Localization/<language>.txt (key=value lines).
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
	public class LanguageManager
	{
		public delegate void ChangeLanguageEventHandler(LanguageManager languageManager);

		static LanguageManager instance;

		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;

		public static LanguageManager Instance => instance ?? (instance = new LanguageManager());

		public static bool HasInstance => instance != null;

		// Loads the language's file (UTF-8; "\n" in a value is a newline) and tells the listeners.
		// A language with no file has no texts.
		public void ChangeLanguage(string languageCode)
		{
			texts.Clear();
			string file = Path.Combine(AppContext.BaseDirectory, "Localization", languageCode + ".txt");
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) texts[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
				}
			}
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		// Null when the key is missing.
		public string GetTextValue(string key)
		{
			string value;
			texts.TryGetValue(key, out value);
			return value;
		}
	}
}

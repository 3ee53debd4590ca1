// Stand-in for the SmartLocalization package: a small working replacement that reads one plain
// key=value text file per language from Localization/<code>.txt beside the program. See README.md.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager instance;
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        /// <summary>English is loaded first.</summary>
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.ChangeLanguage("en");
                }
                return instance;
            }
        }

        /// <summary>Loads that language's texts; a code with no file leaves the language as it was.</summary>
        public void ChangeLanguage(string languageCode)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Localization", languageCode + ".txt");
            if (!File.Exists(path)) return;
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0) loaded[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
            texts = loaded;
        }

        /// <summary>The text for the key in the current language, or null.</summary>
        public string GetTextValue(string key)
        {
            string value;
            return texts.TryGetValue(key, out value) ? value : null;
        }
    }
}

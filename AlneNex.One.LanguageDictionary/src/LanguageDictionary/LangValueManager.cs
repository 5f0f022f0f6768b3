/*
 * Holds the current interface language and looks texts up in it. SetLanguage switches every text
 * holder at once, since they all read Current on each access. GetDictValue is the raw lookup: a
 * key the language lacks throws, and the holders that call it supply their English text.
 */
using System;
using System.IO;

namespace AlneNex.One.LanguageDictionary
{
    public static class LangValueManager
    {
        private static LanguageDictionary _current;

        /// <summary>
        /// Folder of the AlneNexLang.&lt;culture&gt;.xaml files (the same folder the window
        /// resources use): CommonApplicationData\AlneNex.One\LangResources.
        /// </summary>
        public static string ResourcesFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "AlneNex.One", "LangResources");

        public static LanguageDictionary Current => _current ??= new LanguageDictionary("en-US");

        public static string CurrentCulture => Current.CultureName;

        public static event Action LanguageChanged;

        public static void SetLanguage(string cultureName)
        {
            _current = new LanguageDictionary(string.IsNullOrWhiteSpace(cultureName) ? "en-US" : cultureName);
            LanguageChanged?.Invoke();
        }

        public static string GetDictValue(string key)
        {
            return GetDictValue(Current, key);
        }

        public static string GetDictValue(LanguageDictionary dictionary, string key)
        {
            return dictionary[key]?.ToString();
        }
    }
}

/*
 * The texts of one interface language, by resource key. They are read from the language's resource
 * file AlneNexLang.<culture>.xaml in LangValueManager.ResourcesFolder: a XAML resource dictionary
 * whose entries carry x:Key. The file is read as plain XML, so no WPF type is touched. A language
 * without a file has no entries, and every text then comes from its caller's English default.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace AlneNex.One.LanguageDictionary
{
    public class LanguageDictionary
    {
        private static readonly XNamespace XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private readonly Dictionary<string, string> _entries = new Dictionary<string, string>();

        public LanguageDictionary(string cultureName)
        {
            CultureName = cultureName;
            var path = GetResourceFilePath(cultureName);
            if (!File.Exists(path)) return;

            foreach (var element in XDocument.Load(path).Descendants())
            {
                var key = element.Attribute(XamlNamespace + "Key")?.Value;
                if (key != null) _entries[key] = element.Value;
            }
        }

        public string CultureName { get; }

        public int Count => _entries.Count;

        /// <summary>
        /// A missing key throws KeyNotFoundException; the text holders catch it and use their
        /// English default.
        /// </summary>
        public object this[string key] => _entries[key];

        public bool ContainsKey(string key) => key != null && _entries.ContainsKey(key);

        public static string GetResourceFilePath(string cultureName)
        {
            return Path.Combine(LangValueManager.ResourcesFolder, "AlneNexLang." + cultureName + ".xaml");
        }
    }
}

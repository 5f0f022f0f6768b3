/*
 * Loads an embedded XAML ResourceDictionary for one language and serves localized strings from it.
 * Init picks the resource bytes by language code, parses them with XamlReader and stores the
 * result in the shared static dictionary. InitOnce wraps Init so that only the first call loads
 * anything. ReplaceLanguageDictionary puts the loaded dictionary into a merged-dictionary
 * collection, and GetLocalizedString reads keys from it with a fallback.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using AlneNex.Licensing.Internal;

namespace AlneNex.Licensing.Language
{
    public static class LocalizationProvider
    {
        private static string currentLanguageCode;
        internal static string defaultLanguage;
        private static string lastLanguageSource;
        private static ResourceDictionary languageDictionary;
        /// <summary>
        /// Set after the first InitOnce, so later InitOnce calls return at once even when they pass
        /// a different language code.
        /// </summary>
        private static bool isInitCompleted;
        private static readonly object locker = new object();
        internal static ResourceDictionary LanguageDictionary
        {
            get => languageDictionary;
            set => languageDictionary = value;
        }

        public static void InitOnce(string languageCode = null)
        {
            // The lock makes concurrent first calls run Init only once. A direct Init call skips
            // this guard and replaces the dictionary.
            lock (locker)
            {
                if (isInitCompleted) return;

                Init(languageCode);
                isInitCompleted = true;
            }
        }

        public static void Init(string languageCode = "en-US")
        {
            // InitOnce passes null by default; that value ends up here and becomes en-US, as does
            // an empty or blank code.
            if (string.IsNullOrWhiteSpace(languageCode))
                languageCode = "en-US";

            currentLanguageCode = languageCode;
            using (var stream = new MemoryStream(GetLanguageFile(currentLanguageCode)))
            {
                // The cast requires the root element of the XAML to be a ResourceDictionary.
                LanguageDictionary = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(stream);
            }
        }
        private static byte[] GetLanguageFile(string languageCode)
        {
            // Matching is exact and case-sensitive. "fr-FR" loads French, but "fr-CA" or "es-es"
            // fall through to the English resource.
            switch (languageCode)
            {
                case "es-ES": return LicenseResources.AlneNexLangesES;
                case "fr-FR": return LicenseResources.AlneNexLangfrFR;
                case "pt-PT": return LicenseResources.AlneNexLangptPT;
                case "zh-Hans": return LicenseResources.AlneNexLangzhHans;
                default: return LicenseResources.AlneNexLangenUS;
            }
        }
        /// <summary>
        /// Removes the first dictionary whose Source ends in AlneNexLang.en-US.xaml, then appends
        /// the loaded one. The loaded dictionary has no Source, so a second call finds no match and
        /// adds it again.
        /// </summary>
        internal static void ReplaceLanguageDictionary(Collection<ResourceDictionary> dictionaries)
        {
            var enDictionary = dictionaries.FirstOrDefault(d => d.Source != null && d.Source.ToString().EndsWith("AlneNexLang.en-US.xaml"));
            if (enDictionary != null)
            {
                var enDictionaryIndex = dictionaries.IndexOf(enDictionary);
                if (enDictionaryIndex >= 0)
                    dictionaries.RemoveAt(enDictionaryIndex);
            }

            // Because it is added last, this dictionary takes precedence over earlier merged
            // dictionaries for duplicate keys.
            dictionaries.Add(LanguageDictionary);
        }

        /// <summary>
        /// Before Init the dictionary is null and the indexer throws, so the catch returns the
        /// default. A missing key yields null, which also returns the default; for example, an
        /// absent "Common-Trial" gives "Trial".
        /// </summary>
        internal static string GetLocalizedString(string key, string defaultValue)
        {
            try
            {
                var value = LanguageDictionary[key];
                return value?.ToString() ?? defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}

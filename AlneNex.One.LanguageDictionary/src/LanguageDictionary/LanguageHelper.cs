/*
 * Text lookups in the current language. Translate(key) is the raw lookup (a missing key throws, and
 * the holders fall back to English); Translate(key, fallback) answers the fallback instead.
 */
using System.Text.RegularExpressions;
using AlneNex.One.LanDict.LanguageDictionary;

namespace AlneNex.One.LanguageDictionary
{
    public static class LanguageHelper
    {
        public static string Translate(string key)
        {
            return LangValueManager.GetDictValue(key);
        }

        public static string Translate(string key, string fallback)
        {
            return ResourceUtility.GetResourceByKey(key, fallback);
        }

        /// <summary>
        /// Turns backslash escapes in a key into their characters; a plain key comes back as it is.
        /// </summary>
        public static string Unesc(string value)
        {
            return Regex.Unescape(value);
        }
    }
}

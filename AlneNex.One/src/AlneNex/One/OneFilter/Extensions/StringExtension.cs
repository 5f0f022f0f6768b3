/*
 * The Filter tab's texts by key (written from its callers): the text the language file holds
 * for the key, or the key itself when none is installed.
 */
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.OneFilter.Extensions
{
    internal static class StringExtension
    {
        internal static string MultiLanguageResource(string key) => LangCore.GetLangstr(key, key);
    }
}

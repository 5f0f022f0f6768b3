/*
 * GetLangstr: the text for a key in the current language, or the given default (empty when none
 * is given) when the language lacks the key.
 */
using AlneNex.One.LanDict.LanguageDictionary;

namespace AlneNex.One.LanguageDictionary
{
    public static class LangCore
    {
        public static string GetLangstr(string key, string defaultValue = "")
        {
            return ResourceUtility.GetResourceByKey(key, defaultValue);
        }
    }
}

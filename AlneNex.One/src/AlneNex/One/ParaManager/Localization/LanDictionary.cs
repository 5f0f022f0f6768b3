/*
 * Texts the family parameter view looks up by key, handed out from the language dictionary; a key
 * the dictionary does not hold gives the key itself.
 */
using AlneNex.One.LanDict.LanguageDictionary;

namespace Support
{
    internal static class LanDictionary
    {
        internal static string GetTranslation(string key) => ResourceUtility.GetResourceByKey(key, key);
    }
}

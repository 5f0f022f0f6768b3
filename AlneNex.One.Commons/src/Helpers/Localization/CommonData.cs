/*
 * The texts of the current interface language by key (LI18N), as the report headers look them up.
 */
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.Commons.Helpers.Localization
{
    public static class CommonData
    {
        public static LanguageDictionary.LanguageDictionary LI18N => LangValueManager.Current;
    }
}

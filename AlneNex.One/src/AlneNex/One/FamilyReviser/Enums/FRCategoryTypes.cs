/*
 * Category filter options and text comparison conditions for family review. Each category member
 * carries a localized description, looked up by key in the family review language dictionary.
 */
using AlneNex.One.EnumHelpers;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.FamilyReviser.Enums
{
    public enum FRCategoryTypes
    {
        /// <summary>
        /// The All member uses the key AllBtn rather than its own name.
        /// </summary>
        [LocalizedDescription(typeof(LangDictFR), "AllBtn")]
        All,

        [LocalizedDescription(typeof(LangDictFR), "Model")]
        Model,

        [LocalizedDescription(typeof(LangDictFR), "Annotation")]
        Annotation,

        [LocalizedDescription(typeof(LangDictFR), "AnalyticalModel")]
        AnalyticalModel,

        [LocalizedDescription(typeof(LangDictFR), "Internal")]
        Internal
    }

    public enum FRLogicalConditions
    {
        EqualsTo,
        Contains,
        NotEqualsTo
    }
}

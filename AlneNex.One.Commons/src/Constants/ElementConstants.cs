/*
 * The labels under which a legend offers an element's fields (category, family and type names,
 * the parameter value, the instance count), in the current language.
 */
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.Commons.Constants
{
    public static class ElementConstants
    {
        public static string CATEGORY_NAME_ALIASES => LangDictCommon.CategoryName;
        public static string FAMILY_NAME_ALIASES => LangDictCommon.FamilyName;
        public static string TYPE_NAME_ALIASES => LangDictCommon.TypeName;
        public static string PARAMETER_CONSTANT => LangDictCommon.ParameterValue;
        public static string INSTANCE_COUNT_ALIASES => LangDictCommon.Count;
    }
}

/*
 * The texts CreateParameterEventHandler reports with, under the names it reads them by: handed out
 * from the language dictionaries (LangDictPM, LangDictCommon) where they hold the text; a name no
 * dictionary holds gives its own name.
 */
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.LanDict
{
    public static class CurrentLanDictHelper
    {
        public static string UnknownError => nameof(UnknownError);
        public static string GroupError => LangDictPM.ParameterGroupUnderMissing;
        public static string ParameterExistsInLoadedFamily => nameof(ParameterExistsInLoadedFamily);
        public static string ParameterNameExist => LangDictPM.ParameterNameExists;
        public static string ParameterAlreadyCreatedByAnotherUser => nameof(ParameterAlreadyCreatedByAnotherUser);
        public static string NotAllowBindingWithAnyCategory => LangDictPM.UnableToBindcategories;
        public static string DeletedBySystemBecauseInFamily => LangDictPM.ParameterDeletionError;
        public static string Success => LangDictCommon.Completed;
    }
}

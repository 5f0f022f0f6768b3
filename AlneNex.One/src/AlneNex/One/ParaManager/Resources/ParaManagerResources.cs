/*
 * The ParaManager texts under the names the nested parameter rows read them by, handed out from
 * the parameter tool's language dictionary (LangDictPM); texts no file holds (the nested status
 * line, the "not associated" entry of an association list) give their own names.
 */
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.ParaManager.Resources
{
    public static class ParaManagerResources
    {
        public static string UpdateToTypeParameters => LangDictPM.ExistingModifiedParameter;
        public static string CreateMessage => LangDictPM.NewParameter;
        public static string DuplicateMessage => LangDictPM.DuplicatedFromAnotherOne;
        public static string DeleteMessage => LangDictPM.ToDelete;
        public static string ExistingMessage => LangDictPM.ExistingParameter;

        public static string TransferParameterModel_Updated => LangDictPM.Modifying;
        public static string TransferParameterModel_Family => LangDictPM.Families;
        public static string TransferParameterModel_Type => LangDictCommon.Type;
        public static string TransferParameterModel_Families_selected => nameof(TransferParameterModel_Families_selected);
        public static string TransferParameterModel_ParamColon => nameof(TransferParameterModel_ParamColon);
        public static string TransferParameterModel_ChooseValue => nameof(TransferParameterModel_ChooseValue);
        public static string NestedStatusFormat => nameof(NestedStatusFormat);
    }

    public static class Constants
    {
        public const string NoAssociate = nameof(NoAssociate);
    }
}

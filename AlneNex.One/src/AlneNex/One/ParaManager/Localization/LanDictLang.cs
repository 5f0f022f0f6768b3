/*
 * The texts the parameter grids' view models show (progress, totals, column headers, actions),
 * under the names they read them by: handed out from the language dictionaries where these hold
 * the text; a name no dictionary holds gives its own name.
 */
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.Commons.Extensions;
using AlneNex.One.ParaManager.Commons.Models;

namespace AlneNex.One.LanDict
{
    public static class LanDictLang
    {
        public static class DeploySources
        {
            public static string Updating => LangDictQV.Updating;
        }

        public static class Database
        {
            public static string Total => nameof(Total);
            public static string Category => LangDictCommon.Category;
            public static string Instance => LangDictCommon.Instance;
            public static string Type => LangDictCommon.Type;
        }

        public static class ParameterWindow
        {
            public static string Created => nameof(Created);
            public static string Modified => nameof(Modified);
            public static string Existing => nameof(Existing);
            public static string Mandatory => nameof(Mandatory);
            public static string Comment => LangDictPM.Description;
            public static string UserModifiable => LangDictPM.UserModifiable;
            public static string Create => LangDictCommon.Create;
            public static string Delete => LangDictPM.Delete;
            public static string Duplicate => LangDictPM.Duplicate;

            /// <summary>The "yes" choice of the yes/no columns.</summary>
            public static string CheckAll => YesNoState.Yes.GetDescription();
        }

        public static class Table
        {
            public static string Visibility => LangDictPM.Visibility;
            public static string HideWhenNoValue => LangDictPM.HideWhenNoValue;
        }

        public static class Basic
        {
            public static string Modify => LangDictPM.Modify;
        }

        public static class WarningStrings
        {
            public static string Removeconfirmation => LangDictPM.SureToDeleteSelectedParameters;
        }
    }
}

/*
 * PointKit's message texts in the current language: those AlneNex.One.LanguageDictionary's LangDictPK holds come from there,
 * the others are looked up under their "PK-" key with the English text as the default.
 */
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.PointKit
{
    internal static class LanguageDictionary
    {
        internal static string TaskDialogTaskDialogMessageNoPointCloudSelected => LangDictPK.PleaseSelectPointCloudInstance;

        internal static string TaskDialogTaskDialogMessageNoPointCloudInView => LangDictPK.PleaseInsertPointCloud;

        internal static string TaskDialogTaskDialogMessageNotAvailableInFamilyDocument => LangDictPK.PleaseCloseTheFamilyEditor;

        internal static string TaskDialogTaskDialogMessageImportSuccessful => LangCore.GetLangstr("PK-TaskDialogMessageImportSuccessful", "The drawing was imported.");

        internal static string TaskDialogTaskDialogMessageInvalidFamilyTemplate => LangCore.GetLangstr("PK-TaskDialogMessageInvalidFamilyTemplate", "The family template could not be found.");

        internal static string IMPORTFAMILYNOTEMPLATEPATH => LangCore.GetLangstr("PK-ImportFamilyNoTemplatePath", "The chosen folder holds no family template (.rft).");
    }
}

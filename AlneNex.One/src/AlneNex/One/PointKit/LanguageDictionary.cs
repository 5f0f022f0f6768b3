/*
 * PointKit's message texts in the current language: those AlneNex.One.LanguageDictionary's LangDictPK holds come from there,
 * the others are looked up under their "PK-" key with the English text as the default.
 */
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.PointKit
{
    internal static class LanguageDictionary
    {
        internal static string TaskDialogMessageNoPointCloudSelected => LangDictPK.PleaseSelectPointCloudInstance;

        internal static string TaskDialogMessageNoPointCloudInView => LangDictPK.PleaseInsertPointCloud;

        internal static string TaskDialogMessageNotAvailableInFamilyDocument => LangDictPK.PleaseCloseTheFamilyEditor;

        internal static string TaskDialogMessageImportSuccessful => LangCore.GetLangstr("PK-TaskDialogMessageImportSuccessful", "The drawing was imported.");

        internal static string TaskDialogMessageInvalidFamilyTemplate => LangCore.GetLangstr("PK-TaskDialogMessageInvalidFamilyTemplate", "The family template could not be found.");

        internal static string IMPORTFAMILYNOTEMPLATEPATH => LangCore.GetLangstr("PK-ImportFamilyNoTemplatePath", "The chosen folder holds no family template (.rft).");
    }
}

/*
 * The texts of PointKit's information boxes and the error message its steps show after logging
 * an error. The error's title is the language's "PK-Error" entry, "Error" without one.
 */
using System;
using Autodesk.Revit.UI;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.Commons.Utilities
{
    internal static class InfoTexts
    {
        internal static string InfoMessageBoxTitleText => LangCore.GetLangstr("PK-InfoMessageBoxTitle", "PointKit");

        internal static string InvalidDocumentErrorMessage => LangCore.GetLangstr("PK-InvalidDocument", "Please open a project document and try again.");

        internal static string NoPointCloudErrorMessage => LangDictPK.PleaseInsertPointCloud;

        internal static string NoPointCloudInstanceErrorMessage => LangDictPK.PleaseSelectPointCloudInstance;

        /// <summary>
        /// Shows the exception's message in the given language when show is set.
        /// </summary>
        internal static void ErrorMessage(AlneNex.One.LanguageDictionary.LanguageDictionary dictionary, Exception exception, bool show)
        {
            if (!show) return;

            var title = dictionary.ContainsKey("PK-Error") ? dictionary["PK-Error"].ToString() : "Error";
            TaskDialog.Show(title, exception.Message);
        }
    }

    /// <summary>
    /// Whether a document can take PointKit's level-wise selection: an open project document.
    /// </summary>
    internal static class BaseCommandAssesment
    {
        internal static bool IsInvalidDocument(Autodesk.Revit.DB.Document doc)
        {
            return doc == null || !doc.IsValidObject || doc.IsFamilyDocument;
        }
    }
}

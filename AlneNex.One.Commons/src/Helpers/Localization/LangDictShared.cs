/*
 * Exposes shared UI strings as static properties, each read by passing a fixed key and an English
 * fallback text to ResourceUtility.GetResourceByKey through one helper. The properties are
 * expression-bodied getters, so every read performs a fresh lookup instead of caching, and the
 * text reflects the language data in effect at that moment. LangDictWindow routes its own strings
 * through the same helper.
 */
using System;
using System.Windows;
using AlneNex.One.LanDict.LanguageDictionary;

namespace AlneNex.One.Commons.Helpers.Localization
{
    /// <summary>
    /// Contains shared dictionary values members used in multiple views
    ///
    /// to modify (the values here are fallbacks) go into 
    /// ==> AlneNex.One > AlneNexLang.en-US
    /// </summary>
    public static class LangDictShared
    {
        /// <summary>
        /// Internal rather than private so other localization classes in this assembly, such as
        /// LangDictWindow, make their lookups through this same call.
        /// </summary>
        internal static string Translate(string key, string fallback)
        {
            return ResourceUtility.GetResourceByKey(key, fallback);
        }

        #region General

        /// <summary>
        /// Every key here starts with Common-; changing a key string without the same change in the
        /// language files makes the lookup ask for a different entry.
        /// </summary>
        public static string PremiumTooltip => Translate("Common-Premium-Tooltip", "Premium Feature under public beta.");
        public static string Ok => Translate("Common-Ok", "Ok");
        public static string Cancel => Translate("Common-Cancel", "Cancel");
        public static string Yes => Translate("Common-Yes", "Yes");
        public static string No => Translate("Common-No", "No");
        public static string SaveReport => Translate("Common-SaveReport", "Save Report");
        public static string Close => Translate("Common-Close", "Close");
        public static string Copy => Translate("Common-Copy", "Copy");
        public static string SendMail => Translate("Common-SendMail", "Send Mail");
        public static string Warnings => Translate("Common-Warnings", "Warnings");
        /// <summary>
        /// The fallback embeds a newline, so it spans two lines unless the translated entry
        /// differs.
        /// </summary>
        public static string FileBeingUsedByAnotherProcess => Translate("Common-FileBeingUsedByAnotherProcess", "The file is being used by another process.\nPlease close all the applications using this file and try again.");
        /// <summary>
        /// The three SendMailError texts are sentence fragments that only read fully when joined
        /// with other text around them.
        /// </summary>
        public static string SendMailError1 => Translate("Common-SendMailError1", "Outlook was not detected, send an email to");
        public static string SendMailError2 => Translate("Common-SendMailError2", "with the exception details, along with a step-by-step explanation of how to replicate the error.");
        public static string SendMailError3 => Translate("Common-SendMailError3", "Please attach the file,");
        /// <summary>
        /// Contains a {0} placeholder, so callers must fill it, for example with string.Format,
        /// before display.
        /// </summary>
        public static string ActiveDocumentChanged => Translate("Common-ActiveDocumentChanged", "Active document has been changed. Please click Close and open {0} again.");
        public static string AttachReport => Translate("Common-AttachReport", "Attach Report");
        public static string Error => Translate("Common-Error", "Error");
        public static string UnexpectedWarning1 => Translate("Common-UnexpectedWarning1", "An unexpected error occurred. Please ensure you have the latest version of Revit.");        
        public static string UnexpectedWarning2 => Translate("Common-UnexpectedWarning2", "Revit updates");
        public static string UnexpectedWarning3 => Translate("Common-UnexpectedWarning3", "Additional Troubleshooting");
        public static string UnexpectedWarning4 => Translate("Common-UnexpectedWarning4", "If the issue persists, contact us for support.");
        public static string NewVersionAvaiable => Translate("Common-NewVersionAvaiable", "There's a new version avaiable. Update to get latest features and bug fixes.");
        public static string UpdateNow => Translate("Common-UpdateNow", "UPDATE NOW");

        #endregion
    }
}

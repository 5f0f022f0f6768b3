/*
 * Provides the text for the main window's menu entries, their descriptions and the option page, as
 * static properties that each look up a fixed key with an English fallback through
 * LangDictShared.Translate. Nothing is cached, so every property read repeats the lookup. Menu
 * keys use the Common- prefix and option keys the AlneNexOption- prefix, so both groups live in
 * the same language files as the shared strings.
 */
using System.Collections.Generic;

namespace AlneNex.One.Commons.Helpers.Localization
{
    /// <summary>
    /// Contains the localization dictionary values of the main window release
    ///
    /// to modify (the values here are fallbacks) go into 
    /// ==> AlneNex.One > AlneNexLang.en-US
    /// </summary>
    public static class LangDictWindow
    {
        #region Dictionary
        #region Menu

        /// <summary>
        /// Menu entries come in pairs, a ...MenuText title and a ...DescText description, with keys
        /// built from the same stem, for example Common-HelpMenu and Common-HelpDesc.
        /// </summary>
        public static string HelpMenuText => LangDictShared.Translate("Common-HelpMenu", "Help");
        public static string HelpDescText => LangDictShared.Translate("Common-HelpDesc", "Youtube tutorial videos.");

        public static string TutorialsMenuText => LangDictShared.Translate("Common-TutorialsMenu", "User Manual");
        public static string TutorialDescText => LangDictShared.Translate("Common-TutorialDesc", "Check our online documentation.");

        /// <summary>
        /// Property names and keys do not always match: SthNew here, and NeedSomethingUnique below
        /// uses Common-NeedSomeUnique, so search by the key string when editing translations.
        /// </summary>
        public static string SthNewMenuText => LangDictShared.Translate("Common-SthNewMenu", "What's New");
        public static string SthNewDescText => LangDictShared.Translate("Common-SthNewDesc", "Latest updates and features.");

        public static string FeedbackText => LangDictShared.Translate("Common-Feedback", "Send feedback");
        public static string FeedbackDescText => LangDictShared.Translate("Common-FeedbackDesc", "Tell us how we can improve.");

        public static string SponsorMenuText => LangDictShared.Translate("Common-SponsorMenu", "Sponsorship");
        public static string SponsorDescText => LangDictShared.Translate("Common-SponsorDesc", "Want to sponsor a feature?");

        /// <summary>
        /// Same English fallback as NeedSomethingUnique but a different key, so the two can be
        /// translated differently and changing one entry leaves the other untouched.
        /// </summary>
        public static string CustomDevMenuText => LangDictShared.Translate("Common-CustomDevMenu", "Need something unique?");
        public static string CustomDevDescText => LangDictShared.Translate("Common-CustomDevDesc", "We can develop customized solutions just for you!");

        public static string AboutMenuText => LangDictShared.Translate("Common-AboutMenu", "About us");
        public static string AboutDescText => LangDictShared.Translate("Common-AboutDesc", "Find more about us");

        public static string CustomSoftwareText => LangDictShared.Translate("Common-CustomSoftware", "Custom Software");
        public static string NeedSomethingUnique => LangDictShared.Translate("Common-NeedSomeUnique", "Need something unique?");
        public static string DonateText => LangDictShared.Translate("Common-Donate", "Donate");
        public static string DonateDescText => LangDictShared.Translate("Common-DonateDesc", "Support free AlneNex plugins");
        /// <summary>
        /// The sign-in and sign-out keys drop the Menu suffix used by the other menu titles:
        /// Common-SignIn and Common-SignOut.
        /// </summary>
        public static string SignInMenuText => LangDictShared.Translate("Common-SignIn", "Sign In");
        public static string SignInDescText => LangDictShared.Translate("Common-SignInDesc", "You need a license for this product.");
        public static string SignOutDescText => LangDictShared.Translate("Common-SignOutDesc", "Disconnect your license.");
        public static string SignOutMenuText => LangDictShared.Translate("Common-SignOut", "Sign Out");
        public static string UnlockPremium => LangDictShared.Translate("Common-UnlockPremium", "Unlock Premium");

        public static string Troubleshooting => LangDictShared.Translate("Common-Troubleshooting", "Troubleshooting");
        public static string TroubleshootingDesc => LangDictShared.Translate("Common-TroubleshootingDesc", "Steps to solve some common issues.");
        public static string Update => LangDictShared.Translate("Common-Update", "Update");

        #endregion

        #region DiOption Text

        /// <summary>
        /// Option texts use the AlneNexOption- prefix; the next key is spelled Choosethelanguage in
        /// lower case, as written, not as the property name suggests.
        /// </summary>
        public static string UserInterfaceLanguage => LangDictShared.Translate("AlneNexOption-UserInterfaceLanguage", "User Interface Language");
        public static string ChooseTheLanguage => LangDictShared.Translate("AlneNexOption-Choosethelanguage", "Choose the language for all AlneNex add-ins.");

        #region ProSheet Ribbon Tab

        /// <summary>
        /// Texts for the ProSheets ribbon tab option: a title, a description, one label for each of
        /// the two choices, ProSheets and AlneNexOne, and a restart notice.
        /// </summary>
        public static string ProSheetRibbonTab => LangDictShared.Translate("AlneNexOption-ProSheetRibbonTab", "ProSheet Ribbon tab");
        public static string ProSheetRibbonTabDesc => LangDictShared.Translate("AlneNexOption-ProSheetRibbonTabDesc", "Choose where the ProSheets commands appear in the Revit ribbon.");
        public static string ProSheetRibbonTabProSheets => LangDictShared.Translate("AlneNexOption-ProSheetRibbonTabProSheets", "ProSheets");
        public static string ProSheetRibbonTabAlneNexOne => LangDictShared.Translate("AlneNexOption-ProSheetRibbonTabAlneNexOne", "AlneNexOne");
        public static string ProSheetRibbonTabRestartNotice => LangDictShared.Translate("AlneNexOption-ProSheetRibbonTabRestartNotice", "Revit must be restarted for the changes to take effect.");

        #endregion

        #endregion

        #endregion
    }
}

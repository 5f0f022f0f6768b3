/*
 * Holds the wording for hiding and unhiding elements or categories in views: button labels, status
 * lines, per-view validation messages and the text shown while an action runs. Each text is read
 * through GetLangstr with an HV- key, and only Hide and Unhide pass English text.
 */
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using static AlneNex.One.LanguageDictionary.LangCore;
using static AlneNex.One.LanguageDictionary.LangDictCommon;

namespace AlneNex.One.LanguageDictionary
{
    public static class LangDictHV
    {
        // General
        public static string Hide { get => GetLangstr("HV-Hide", "Hide"); }
        public static string Unhide { get => GetLangstr("HV-Unhide", "Unhide"); }
        /// <summary>
        /// From here on no English text is passed, so each of these texts depends wholly on the
        /// entry GetLangstr finds for its key.
        /// </summary>
        public static string StatusTextElements { get => GetLangstr("HV-StatusTextElements"); }
        public static string StatusTextCategory { get => GetLangstr("HV-StatusTextCategory"); }
        public static string ResultSummary { get => GetLangstr("HV-ResultSummary"); }

        // Validation
        public static string SelectAtLeastOneView { get => GetLangstr("HV-SelectAtLeastOneView"); }
        public static string ViewNoLongerExists { get => GetLangstr("HV-ViewNoLongerExists"); }
        public static string ViewDoesNotAllowOverrides { get => GetLangstr("HV-ViewDoesNotAllowOverrides"); }
        public static string NothingToHideInView { get => GetLangstr("HV-NothingToHideInView"); }
        public static string NothingToUnhideInView { get => GetLangstr("HV-NothingToUnhideInView"); }
        public static string AlreadyHiddenInView { get => GetLangstr("HV-AlreadyHiddenInView"); }
        /// <summary>
        /// The key is HV-ViewTemplateTip, which differs from the property name. Searching for the
        /// property name will not find the stored entry.
        /// </summary>
        public static string ViewControlledByViewTemplate { get => GetLangstr("HV-ViewTemplateTip"); }

        public static string NoCategoriesApplyToView { get => GetLangstr("HV-NoCategoriesApplyToView"); }
        public static string CategoriesAlreadyHiddenInView { get => GetLangstr("HV-CategoriesAlreadyHiddenInView"); }
        public static string CategoriesAlreadyVisibleInView { get => GetLangstr("HV-CategoriesAlreadyVisibleInView"); }

        // Execution results
        public static string ExecutingAction { get => GetLangstr("HV-ExecutingAction"); }
    }
}

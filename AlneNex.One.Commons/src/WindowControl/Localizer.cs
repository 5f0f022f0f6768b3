/*
 * The texts of an AlneNex window's title bar and help menu, as AlneNexWindow names them: the
 * LangDictWindow texts of the current language, and the two that LangDictWindow lacks.
 */
using AlneNex.One.Commons.Helpers.Localization;

namespace AlneNex.One.Commons.WindowControl
{
    public static class Localizer
    {
        public static string Help => LangDictWindow.HelpMenuText;
        public static string HelpDescription => LangDictWindow.HelpDescText;
        public static string Tutorials => LangDictWindow.TutorialsMenuText;
        public static string TutorialsDescription => LangDictWindow.TutorialDescText;
        public static string SomethingNew => LangDictWindow.SthNewMenuText;
        public static string SomethingNewDescription => LangDictWindow.SthNewDescText;
        public static string FeedbackMenu => LangDictWindow.FeedbackText;
        public static string FeedbackDescription => LangDictWindow.FeedbackDescText;
        public static string Support => LangDictWindow.SponsorMenuText;
        public static string SupportDescription => LangDictWindow.SponsorDescText;
        public static string CustomDevelopment => LangDictWindow.CustomDevMenuText;
        public static string CustomDevelopmentDescription => LangDictWindow.CustomDevDescText;
        public static string WeLovePowerPoint => LangDictWindow.CustomSoftwareText;
        public static string About => LangDictWindow.AboutMenuText;
        public static string AboutDescription => LangDictWindow.AboutDescText;
        public static string LogOut => LangDictWindow.SignOutMenuText;
        public static string SignInDescription => LangDictWindow.SignInDescText;
        public static string SignOutDescription => LangDictWindow.SignOutDescText;
        public static string Account => LangDictShared.Translate("Common-Account", "Account");
        public static string HasExpired => LangDictShared.Translate("Common-HasExpired", "Expired");
    }
}

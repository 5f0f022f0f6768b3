/*
 * Exposes the common UI texts as properties. Each read looks up its key in the currently loaded
 * language dictionary, so the text follows the latest Init. When the key or the dictionary is
 * missing, the English text written here is used instead.
 */
namespace AlneNex.Licensing.Language
{
    public static class LangDictCommon
    {
        public static string SignIn => LocalizationProvider.GetLocalizedString("Common-SignIn", "Sign In");
        public static string OfflineLicense => LocalizationProvider.GetLocalizedString("Common-OfflineLicense", "Offline License");
        public static string Trial => LocalizationProvider.GetLocalizedString("Common-Trial", "Trial");
        /// <summary>
        /// {0} is the day count, filled in by the caller with string.Format; for example, 5 gives
        /// "Your Trial Has 5 Days Left! ⏳".
        /// </summary>
        public static string TrialLeft => LocalizationProvider.GetLocalizedString("Common-TrialLeft", "Your Trial Has {0} Days Left! ⏳");
        public static string EnterValidUsernameAndPassword => LocalizationProvider.GetLocalizedString("Common-EnterValidUsernameAndPassword", "Please enter a valid username and password.");
        public static string EnterValidEmail => LocalizationProvider.GetLocalizedString("Common-EnterValidEmail", "Please enter a valid email.");

        /// <summary>
        /// {0} takes the user and {1} takes the product, in that order.
        /// </summary>
        public static string ProductCodeNotFound => LocalizationProvider.GetLocalizedString("Common-ProductCodeNotFound", "ProductCode not found for user {0} and product {1}");

        public static string LicenseFile => LocalizationProvider.GetLocalizedString("Common-LicenseFile", "License File");
        public static string RequestFile => LocalizationProvider.GetLocalizedString("Common-RequestFile", "Request File");
        /// <summary>
        /// &amp;#x0d;&amp;#x0a; is an XML character reference for a carriage return and line feed.
        /// It is decoded when the text comes from the XAML dictionary but stays as literal
        /// characters in this fallback. The bracketed part uses Markdown link syntax.
        /// </summary>
        public static string MaxActivationWarning => LocalizationProvider.GetLocalizedString("Common-MaxActivationWarning", "The license key has already been activated the maximum number of times.&#x0d;&#x0a;You may need to Reset a Device or to increase the Max Activations for your license. To find out how to fix this issue, please check the \"[License User Guide](https://support.example/licensing-user-guide)\".");
        /// <summary>
        /// {0} names what the license is not valid for.
        /// </summary>
        public static string LicenseIsNotValidFor => LocalizationProvider.GetLocalizedString("Common-LicenseIsNotValidFor", "This License is not valid for {0}. For additional information, please check the \"[License User Guide](https://support.example/licensing-user-guide)\".");
    }
}

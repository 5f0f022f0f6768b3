/*
 * Exposes the licensing window's common interface text as static properties. Each read calls
 * LocalizationProvider with a key and an English fallback, and nothing is cached, so a newly
 * loaded language dictionary shows up on the next access. Several values keep {0} or {1}
 * placeholders for the caller to fill.
 */
namespace AlneNex.Licensing.Language;

/// <summary>
/// Represents the common localized strings, with English defaults.
/// </summary>
public static class LangDictCommon
{
    public static string SignIn => LocalizationProvider.GetLocalizedString("Common-SignIn", "Sign In");

    public static string OfflineLicense => LocalizationProvider.GetLocalizedString("Common-OfflineLicense", "Offline License");

    public static string Trial => LocalizationProvider.GetLocalizedString("Common-Trial", "Trial");

    /// <summary>
    /// With {0} filled with 5, this reads "Your Trial Has 5 Days Left! ⏳".
    /// </summary>
    public static string TrialLeft => LocalizationProvider.GetLocalizedString("Common-TrialLeft", "Your Trial Has {0} Days Left! ⏳");

    public static string EnterValidUsernameAndPassword => LocalizationProvider.GetLocalizedString("Common-EnterValidUsernameAndPassword", "Please enter a valid username and password.");

    public static string EnterValidEmail => LocalizationProvider.GetLocalizedString("Common-EnterValidEmail", "Please enter a valid email.");

    /// <summary>
    /// Going by the English text, {0} is the user and {1} is the product.
    /// </summary>
    public static string ProductCodeNotFound => LocalizationProvider.GetLocalizedString("Common-ProductCodeNotFound", "ProductCode not found for user {0} and product {1}");

    public static string LicenseFile => LocalizationProvider.GetLocalizedString("Common-LicenseFile", "License File");

    public static string RequestFile => LocalizationProvider.GetLocalizedString("Common-RequestFile", "Request File");

    /// <summary>
    /// In this C# fallback, &amp;#x0d;&amp;#x0a; stays as literal text rather than becoming a line
    /// break. The bracketed part is Markdown link syntax.
    /// </summary>
    public static string MaxActivationWarning => LocalizationProvider.GetLocalizedString("Common-MaxActivationWarning", "The license key has already been activated the maximum number of times.&#x0d;&#x0a;You may need to Reset a Device or to increase the Max Activations for your license. To find out how to fix this issue, please check the \"[License User Guide](https://www.vendor.example/licensing-user-guide)\".");

    /// <summary>
    /// {0} takes the name the licence does not cover.
    /// </summary>
    public static string LicenseIsNotValidFor => LocalizationProvider.GetLocalizedString("Common-LicenseIsNotValidFor", "This License is not valid for {0}. For additional information, please check the \"[License User Guide](https://www.vendor.example/licensing-user-guide)\".");
}

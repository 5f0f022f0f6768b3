/*
 * Strongly typed access to the family tool's texts in Resources.resx that the language dictionary
 * does not hold.
 */
using System.Globalization;
using System.Resources;

namespace AlneNex.One.FamilyReviser.Properties
{
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ??= new ResourceManager("AlneNex.One.FamilyReviser.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string AnalyzingFamilies => ResourceManager.GetString("AnalyzingFamilies", Culture);
        internal static string B_EXPORT_TO_PDF => ResourceManager.GetString("B_EXPORT_TO_PDF", Culture);
        internal static string Default => ResourceManager.GetString("Default", Culture);
        internal static string EmptyFamilyName => ResourceManager.GetString("EmptyFamilyName", Culture);
        internal static string EmptyTypeName => ResourceManager.GetString("EmptyTypeName", Culture);
        internal static string EndsWithEmptyCharacter => ResourceManager.GetString("EndsWithEmptyCharacter", Culture);
        internal static string FamilyNameChanged => ResourceManager.GetString("FamilyNameChanged", Culture);
        internal static string ForbiddenCharacters => ResourceManager.GetString("ForbiddenCharacters", Culture);
        internal static string HealthInPlaceFamily => ResourceManager.GetString("HealthInPlaceFamily", Culture);
        internal static string HealthNotEditable => ResourceManager.GetString("HealthNotEditable", Culture);
        internal static string HealthUnused => ResourceManager.GetString("HealthUnused", Culture);
        internal static string SameFamilyName => ResourceManager.GetString("SameFamilyName", Culture);
        internal static string SameTypeName => ResourceManager.GetString("SameTypeName", Culture);
        internal static string SuccessfullyChanged => ResourceManager.GetString("SuccessfullyChanged", Culture);
        internal static string SymbolApostropheCheck => ResourceManager.GetString("SymbolApostropheCheck", Culture);
        internal static string TryOneMoreText => ResourceManager.GetString("TryOneMoreText", Culture);
        internal static string TypeNameChanged => ResourceManager.GetString("TypeNameChanged", Culture);
    }
}

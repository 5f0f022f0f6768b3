/*
 * Turns Revit language enum values into readable names, folding both English variants into one
 * label.
 */
using System;
using Autodesk.Revit.ApplicationServices;

namespace AlneNex.One.Commons.Models
{
    public static class LanguageTypeExtensions
    {
        /// <summary>
        /// Returns a user-friendly display name for a LanguageType enum.
        /// Example: Chinese_Simplified → Chinese Simplified
        /// </summary>
        public static string GetDisplayName(this LanguageType languageType)
        {
            if (languageType == LanguageType.English_USA || languageType == LanguageType.English_GB) return "English";
            // Other values keep their enum name with underscores replaced by spaces, so
            // Brazilian_Portuguese becomes "Brazilian Portuguese".
            return languageType.ToString().Replace("_", " ");
        }

        /// <summary>
        /// The culture code of the language, e.g. French gives "fr-FR"; a language without one
        /// gives "en-US".
        /// </summary>
        public static string GetCultureCodeSafe(this LanguageType languageType)
        {
            switch (languageType)
            {
                case LanguageType.English_GB: return "en-GB";
                case LanguageType.German: return "de-DE";
                case LanguageType.Spanish: return "es-ES";
                case LanguageType.French: return "fr-FR";
                case LanguageType.Italian: return "it-IT";
                case LanguageType.Dutch: return "nl-NL";
                case LanguageType.Chinese_Simplified: return "zh-Hans";
                case LanguageType.Chinese_Traditional: return "zh-Hant";
                case LanguageType.Japanese: return "ja-JP";
                case LanguageType.Korean: return "ko-KR";
                case LanguageType.Russian: return "ru-RU";
                case LanguageType.Czech: return "cs-CZ";
                case LanguageType.Polish: return "pl-PL";
                case LanguageType.Hungarian: return "hu-HU";
                case LanguageType.Brazilian_Portuguese: return "pt-BR";
                default: return "en-US";
            }
        }
    }
}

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
    }
}

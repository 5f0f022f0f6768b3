/*
 * Carries a language choice and whether it follows Revit's own interface language, with no logic
 * in its accessors.
 */
using Autodesk.Revit.ApplicationServices;


namespace AlneNex.One.Commons.Models
{
    public class LanguageOptionDto
    {
        private LanguageType _languageType;

        public LanguageType LanguageType
        {
            get => _languageType;
            set => _languageType = value;
        }

        private bool _revitDefaultLanguage;

        public bool RevitDefaultLanguage
        {
            get => _revitDefaultLanguage;
            set => _revitDefaultLanguage = value;
        }
    }
}

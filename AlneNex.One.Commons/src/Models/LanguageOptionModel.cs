/*
 * Describes the languages offered in a language picker. Each LanguageOptionModel takes its display
 * name and culture code from a Revit LanguageType when it is constructed. LanguageOptionCollection
 * builds the fixed list, led by an entry that follows Revit's current language.
 */
using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;


namespace AlneNex.One.Commons.Models
{
    public class LanguageOptionModel
    {
        /// <summary>
        /// The en-US default only holds until the constructor overwrites it with the code from
        /// GetCultureCodeSafe.
        /// </summary>
        private string _languageCode = "en-US";
        private string _languageName;
        private LanguageType _languageType;
        private bool _isHidden;
        private bool _revitDefaultLanguage;

        public string LanguageCode
        {
            get => _languageCode;
            set => _languageCode = value;
        }

        public string LanguageName
        {
            get => _languageName;
            set => _languageName = value;
        }


        public LanguageType LanguageType
        {
            get => _languageType;
            set => _languageType = value;
        }

        public bool IsHidden
        {
            get => _isHidden;
            set => _isHidden = value;
        }

        public bool RevitDefaultLanguage
        {
            get => _revitDefaultLanguage;
            set => _revitDefaultLanguage = value;
        }

        /// <summary>
        /// This is the label for the picker: the Revit-default entry wraps the name, so French
        /// gives "Match Revit Language (French)", while other entries show the bare name.
        /// </summary>
        public string RevitLanguage => RevitDefaultLanguage ? $"Match Revit Language ({LanguageName})" : LanguageName;


        public LanguageOptionModel(Autodesk.Revit.ApplicationServices.LanguageType languageType, bool revitDefaultLanguage = false, bool isHidden = false)
        {
            LanguageType = languageType;
            IsHidden = isHidden;
            RevitDefaultLanguage = revitDefaultLanguage;
            LanguageName = languageType.GetDisplayName();
            LanguageCode = languageType.GetCultureCodeSafe();
        }
    }

    public static class LanguageOptionCollection
    {

        /// <summary>
        /// The passed language comes first as the Revit-default entry and may appear again among
        /// the fixed entries. For example, English_USA shows both as "Match Revit Language
        /// (English)" and as "English".
        /// </summary>
        public static List<LanguageOptionModel> BuildLanguageOptions(LanguageType languageType)
        {
            // Six languages are visible and the eight after German are built with isHidden set;
            // the list keeps this order for callers.
            List<LanguageOptionModel> revitLanguageOptions = new List<LanguageOptionModel>()
            {
                new LanguageOptionModel(languageType, revitDefaultLanguage:true),
                new LanguageOptionModel(LanguageType.English_USA),
                new LanguageOptionModel(LanguageType.French),
                new LanguageOptionModel(LanguageType.Spanish),
                new LanguageOptionModel(LanguageType.Brazilian_Portuguese),
                new LanguageOptionModel(LanguageType.Chinese_Simplified),
                new LanguageOptionModel(LanguageType.German),
                new LanguageOptionModel(LanguageType.Italian, isHidden:true),
                new LanguageOptionModel(LanguageType.Dutch, isHidden:true),
                new LanguageOptionModel(LanguageType.Chinese_Traditional, isHidden:true),
                new LanguageOptionModel(LanguageType.Japanese, isHidden:true),
                new LanguageOptionModel(LanguageType.Korean, isHidden:true),
                new LanguageOptionModel(LanguageType.Czech, isHidden:true),
                new LanguageOptionModel(LanguageType.Polish, isHidden:true),
                new LanguageOptionModel(LanguageType.Hungarian, isHidden:true),
            };

            return revitLanguageOptions;
        }
    }
}

/*
 * The options shown in AlneNexOptionsUserControl: the interface language of all AlneNex add-ins.
 * The list is LanguageOptionCollection's visible entries, led by "Match Revit Language". Choosing
 * an entry switches the language the text holders hand out at once and saves the choice (a
 * LanguageOptionDto) in the add-in's data folder; ApplySavedLanguage restores it at start-up.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.LanguageDictionary;
using Newtonsoft.Json;

namespace AlneNex.One.Commons.ViewModels
{
    public class AlneNexOptionVM : ModelBase
    {
        public const string SettingsFileName = "LanguageOption.json";

        private LanguageOptionModel _selectedLanguage;

        public AlneNexOptionVM(LanguageType revitLanguage)
        {
            LanguageOptions = LanguageOptionCollection.BuildLanguageOptions(revitLanguage).Where(o => !o.IsHidden).ToList();
            var saved = LoadSaved();
            _selectedLanguage = saved == null || saved.RevitDefaultLanguage
                ? LanguageOptions[0]
                : LanguageOptions.Skip(1).FirstOrDefault(o => o.LanguageType == saved.LanguageType) ?? LanguageOptions[0];
        }

        public List<LanguageOptionModel> LanguageOptions { get; }

        public LanguageOptionModel SelectedLanguage
        {
            get => _selectedLanguage;
            set => SetProperty(ref _selectedLanguage, value, () => Apply(value));
        }

        private static void Apply(LanguageOptionModel option)
        {
            if (option == null) return;
            LangValueManager.SetLanguage(option.LanguageCode);
            Directory.CreateDirectory(AlneNexApplication.LocalAppDataFolder);
            var dto = new LanguageOptionDto { LanguageType = option.LanguageType, RevitDefaultLanguage = option.RevitDefaultLanguage };
            File.WriteAllText(SettingsPath, JsonConvert.SerializeObject(dto));
        }

        /// <summary>
        /// Switches to the saved language, or to Revit's language when none is saved or the saved
        /// choice is to match Revit.
        /// </summary>
        public static void ApplySavedLanguage(LanguageType revitLanguage)
        {
            var saved = LoadSaved();
            var language = saved == null || saved.RevitDefaultLanguage ? revitLanguage : saved.LanguageType;
            LangValueManager.SetLanguage(language.GetCultureCodeSafe());
        }

        private static string SettingsPath => Path.Combine(AlneNexApplication.LocalAppDataFolder, SettingsFileName);

        private static LanguageOptionDto LoadSaved()
        {
            return File.Exists(SettingsPath) ? JsonConvert.DeserializeObject<LanguageOptionDto>(File.ReadAllText(SettingsPath)) : null;
        }
    }
}

using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Helpers.Localization;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.ApplicationServices;
using Xunit;

namespace AlneNex.One.Tests.Commons;

[Collection(RevitSession.Name)]
public class LanguageOptionTests
{
    private static void WriteFrench(string folder) => File.WriteAllText(Path.Combine(folder, "AlneNexLang.fr-FR.xaml"),
        """
        <ResourceDictionary xmlns="http://schemas.microsoft.com/winfx/2006/xaml/presentation"
                            xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml"
                            xmlns:system="clr-namespace:System;assembly=mscorlib">
            <system:String x:Key="FR-AllFamilies">Toutes les familles</system:String>
            <system:String x:Key="Common-Cancel">Annuler</system:String>
            <system:String x:Key="SG-PushButtonTooltipSheetGen">Crée des feuilles.</system:String>
            <system:String x:Key="Common-HelpMenu">Aide</system:String>
        </ResourceDictionary>
        """);

    [Fact]
    public void Choosing_a_language_switches_the_texts_handed_out_and_is_restored_at_start()
    {
        var folder = Directory.CreateTempSubdirectory("AlneNexLang").FullName;
        WriteFrench(folder);
        LangValueManager.ResourcesFolder = folder;
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        var options = new AlneNexOptionVM(LanguageType.English_USA);

        options.SelectedLanguage = options.LanguageOptions.Single(o => !o.RevitDefaultLanguage && o.LanguageType == LanguageType.French);

        Assert.Equal("Toutes les familles", LangDictFR.AllFamilies);
        Assert.Equal("Annuler", LangDictCommon.Cancel);
        Assert.Equal("Crée des feuilles.", LangDictSG.PushButtonTooltipSheetGen);
        Assert.Equal("Aide", LangDictWindow.HelpMenuText);
        Assert.Equal("Selected Families", LangDictFR.SelectedFamilies);

        LangValueManager.SetLanguage("en-US");
        AlneNexOptionVM.ApplySavedLanguage(LanguageType.English_USA);
        Assert.Equal("Annuler", LangDictCommon.Cancel);

        options.SelectedLanguage = options.LanguageOptions[0];
        Assert.Equal("Cancel", LangDictCommon.Cancel);
        Assert.Equal("All Families", LangDictFR.AllFamilies);
        AlneNexOptionVM.ApplySavedLanguage(LanguageType.French);
        Assert.Equal("Toutes les familles", LangDictFR.AllFamilies);
        AlneNexOptionVM.ApplySavedLanguage(LanguageType.English_USA);
    }

    [Fact]
    public void A_text_without_an_English_default_throws_or_is_empty_as_its_holder_says_when_the_language_lacks_it()
    {
        LangValueManager.ResourcesFolder = Directory.CreateTempSubdirectory("AlneNexLang").FullName;
        LangValueManager.SetLanguage("en-US");

        Assert.Throws<KeyNotFoundException>(() => LangDictVL.ViewAlignedSuccessfully);
        Assert.Equal(string.Empty, LangDictHV.StatusTextElements);
        Assert.Equal("Hide", LangDictHV.Hide);
    }
}

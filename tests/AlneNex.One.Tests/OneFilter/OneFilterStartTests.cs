using AlneNex.One.Commons.Core;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.OneFilter.CommonLibrary.RevitLocalization;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.OneFilter;

// The add-in's start readies what the filter window reads as it opens: the Contains tab's category navigator
// lists the annotation symbols under their title in Revit's language.
[Collection(RevitSession.Name)]
public class OneFilterStartTests
{
    [Fact]
    public void The_start_gives_the_category_navigator_the_annotation_symbols_title_in_Revits_language()
    {
        var application = new UIControlledApplication(new UIApplication(new RevitApplication { VersionNumber = "2025" }));
        application.ControlledApplication.LogFilename = Path.Combine(Directory.CreateTempSubdirectory("OneFilterStart").FullName, "journal.0001.txt");
        LangValueManager.ResourcesFolder = Directory.CreateTempSubdirectory("OneFilterLang").FullName;
        RevitLocalization.Instance = null;

        // The start sets it before the ribbon, whose WPF images and tooltips end it on this machine.
        new AlneNexOneApplication().OnStartup(application);

        Assert.Equal("Annotation Symbols", RevitLocalization.Instance.AnnotationSymbolsValue);
    }
}

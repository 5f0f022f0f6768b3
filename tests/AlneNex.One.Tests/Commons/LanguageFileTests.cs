using System.Reflection;
using AlneNex.One.Commons.Core;
using AlneNex.One.HideInViews.Data.Models;
using AlneNex.One.HideInViews.Interfaces;
using AlneNex.One.HideInViews.Reports;
using AlneNex.One.HideInViews.UI.ViewModels;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager;
using AlneNex.One.ParaManager.Models.Enums;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Support;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.Commons;

/// <summary>
/// Texts whose holders have no English, read from the language file the add-in ships, found as the
/// start finds it: the installed language folder holds no file, so the start turns to the add-in's own.
/// </summary>
[Collection(RevitSession.Name)]
public class LanguageFileTests
{
    private readonly UIApplication uiApp = new(new RevitApplication { VersionNumber = "2025" });

    public LanguageFileTests()
    {
        var application = new UIControlledApplication(uiApp);
        application.ControlledApplication.LogFilename = Path.Combine(Directory.CreateTempSubdirectory("AlneNexOneLang").FullName, "journal.0001.txt");
        LangValueManager.ResourcesFolder = Directory.CreateTempSubdirectory("AlneNexLang").FullName;
        // The start sets the language before the ribbon, whose WPF images and tooltips end it on this machine.
        new AlneNexOneApplication().OnStartup(application);
    }

    private sealed class Reporting : IReportingService
    {
        public readonly List<string> Messages = new();
        public void Report(string message) => Messages.Add(message);
        public void Report(Exception ex) => throw ex;
        public void Report(List<HideInViewsReport> reports, string title) { }
    }

    [Fact]
    public void ParaManager_session_starts_in_a_family_document_with_built_in_storage_checked()
    {
        var uiDoc = uiApp.OpenDocument(new Document("Chair", isFamilyDocument: true));
        GlobalProperties.IsFamilyDocument = true;

        _ = new SessionState(uiDoc);

        var builtIn = SessionState.ParametersStorges.Single(s => s.Storge == ParametersStorgeEnum.BuiltIn);
        Assert.Equal(("Built-in", true), (builtIn.Content, builtIn.IsChecked));
    }

    [Fact]
    public void HideInViews_with_nothing_selected_reports_its_message()
    {
        // The window's view model past its view list (WPF): the reporting service and an empty selection.
        var viewModel = new MainViewModel();
        var reporting = new Reporting();
        typeof(MainViewModel).GetField("_reportingService", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(viewModel, reporting);
        typeof(MainViewModel).GetField("_elements", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(viewModel, new List<ElementInfo>());

        viewModel.HideCommand.Execute(null);

        Assert.Equal(new[] { "No elements selected" }, reporting.Messages);
    }
}

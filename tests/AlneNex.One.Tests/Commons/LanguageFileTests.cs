using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using AlneNex.One.Commons.Core;
using AlneNex.One.HideInViews.Data.Models;
using AlneNex.One.HideInViews.Interfaces;
using AlneNex.One.HideInViews.Reports;
using AlneNex.One.HideInViews.UI.ViewModels;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.OneFilter.CommonLibrary.RevitLocalization;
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
        RevitLocalization.Instance = null;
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
    public void The_start_gives_the_filter_windows_category_navigator_the_annotation_symbols_title_in_Revits_language()
    {
        // The Contains tab's navigator reads it while the filter window opens.
        Assert.Equal("Annotation Symbols", RevitLocalization.Instance.AnnotationSymbolsValue);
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

    /// <summary>
    /// The add-in's XAML pages: its own folder (the SDK's default glob) and the folders its Page items
    /// include, less its Page Remove items.
    /// </summary>
    private static IEnumerable<string> BuiltXamlFiles()
    {
        var folder = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(folder.FullName, "AlneNex.One", "AlneNex.One.csproj"))) folder = folder.Parent!;
        var projectFolder = Path.Combine(folder.FullName, "AlneNex.One");
        string FullPath(string item) => Path.GetFullPath(Path.Combine(projectFolder, item.Replace('\\', '/')));
        var pages = XDocument.Load(Path.Combine(projectFolder, "AlneNex.One.csproj")).Descendants("Page").ToList();
        var removed = pages.Select(p => (string?)p.Attribute("Remove")).OfType<string>().Select(FullPath).ToList();
        var globbed = pages.Select(p => (string?)p.Attribute("Include")).OfType<string>()
            .Select(item => FullPath(item).Replace("/**/*.xaml", "")).Prepend(projectFolder);
        return globbed.SelectMany(f => Directory.EnumerateFiles(f, "*.xaml", SearchOption.AllDirectories))
            .Where(f => !f.Contains("/bin/") && !f.Contains("/obj/"))
            .Where(f => !removed.Any(r => r.EndsWith("**") ? f.StartsWith(r.TrimEnd('*')) : f == r));
    }

    [Fact]
    public void Every_x_Static_text_of_the_built_XAML_is_read_without_its_holder_failing()
    {
        // A holder with no English throws KeyNotFoundException or answers "" unless the language file holds its key.
        var addIn = typeof(LangValueManager).Assembly;
        var read = new List<string>();
        var failed = new List<string>();
        foreach (var file in BuiltXamlFiles())
        {
            var namespaces = XDocument.Load(file).Descendants().SelectMany(e => e.Attributes())
                .Where(a => a.IsNamespaceDeclaration && a.Value.StartsWith("clr-namespace:"))
                .GroupBy(a => a.Name.LocalName).ToDictionary(g => g.Key, g => g.First().Value["clr-namespace:".Length..].Split(';')[0]);
            foreach (Match match in Regex.Matches(File.ReadAllText(file), @"x:Static\s+(\w+):(\w+)\.(\w+)"))
            {
                var property = addIn.GetType(namespaces[match.Groups[1].Value] + "." + match.Groups[2].Value)
                    ?.GetProperty(match.Groups[3].Value, BindingFlags.Public | BindingFlags.Static);
                if (property?.PropertyType != typeof(string)) continue;
                var text = match.Groups[2].Value + "." + match.Groups[3].Value;
                try { if (string.IsNullOrEmpty((string?)property.GetValue(null))) failed.Add(text + " is empty"); }
                // The holders that ask WPF's resources (LangDictOF, LangDictPK) can't run here; they fall back to English.
                catch (TargetInvocationException ex) when (ex.InnerException is not FileNotFoundException) { failed.Add(text + ": " + ex.InnerException!.GetType().Name); }
                catch (TargetInvocationException) { }
                read.Add(text);
            }
        }

        Assert.Contains("LangDictCommon.ViewName", read);
        Assert.Empty(failed);
    }
}

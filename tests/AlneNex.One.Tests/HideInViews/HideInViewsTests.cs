using AlneNex.Loader;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Progress;
using AlneNex.One.HideInViews.Data.Models;
using AlneNex.One.HideInViews.Data.Models.Enums;
using AlneNex.One.HideInViews.Interfaces;
using AlneNex.One.HideInViews.Reports;
using AlneNex.One.HideInViews.Services;
using AlneNex.One.HideInViews.UI.ViewModels;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.HideInViews;

/// <summary>
/// The tool as its window drives it: the request the view model builds from the data service's
/// selection and views goes to the provider, which runs it on the add-in's shared external event.
/// </summary>
[Collection(RevitSession.Name)]
public class HideInViewsTests
{
    private readonly Document doc = new("Project1");
    private readonly UIDocument uiDoc;
    private readonly DataService dataService;
    private readonly Reporting reporting = new();
    private readonly Progress progress = new();
    private readonly HideInViewsProvider provider;
    private readonly View level1;
    private readonly View level2;

    public HideInViewsTests()
    {
        var app = new UIApplication(new RevitApplication());
        GeneralFunction.AddApplication(Path.Combine(Directory.CreateTempSubdirectory("AlneNexOneHideInViews").FullName, "journal.0001.txt"));
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        uiDoc = app.OpenDocument(doc);
        level1 = doc.Add(new ViewPlan { Name = "Level 1" });
        level2 = doc.Add(new ViewPlan { Name = "Level 2" });
        uiDoc.ActiveView = level1;
        dataService = new DataService(new DocumentContext(app));
        provider = new HideInViewsProvider(progress, reporting, GeneralFunction.GetService<ICustomLogger>());
    }

    /// <summary>The progress window: the work runs once it is "drawn"; a cancel press can be set in advance.</summary>
    private sealed class Progress : IProgressWindowService
    {
        public bool PressCancel;
        public ContentRenderedDelegate OnContentRendered { get; set; }
        public CancellationTokenSource CancellationToken { get; set; }
        public double? Width { get; set; }
        public void ShowProgressWindow(string status, int maxCount)
        {
            CancellationToken = new CancellationTokenSource();
            if (PressCancel) CancellationToken.Cancel();
            OnContentRendered?.Invoke();
        }
        public void UpdateStatus(string status, int maxCount) { }
        public void TrackProgress(int percent, string currentStatus = "") { }
        public void OnTaskCompleted() { }
    }

    private sealed class Reporting : IReportingService
    {
        public readonly List<HideInViewsReport> Reports = new();
        public readonly List<Exception> Exceptions = new();
        public void Report(string message) { }
        public void Report(Exception ex) => Exceptions.Add(ex);
        public void Report(List<HideInViewsReport> reports, string title) => Reports.AddRange(reports);
    }

    private Element Add(string name, BuiltInCategory category, View owner = null) => doc.Add(new Element
    {
        Name = name,
        Category = Category.GetCategory(doc, category),
        OwnerViewId = owner?.Id ?? ElementId.InvalidElementId,
    });

    /// <summary>As MainViewModel.StartHiding builds the request: the selection (or its categories) and the ticked views.</summary>
    private void Run(HideAction action, HideMode mode, params string[] views)
    {
        var selected = dataService.GetSelectedElements();
        var finished = 0;
        provider.TaskFinished += () => finished++;
        provider.Apply(new HideInViewsSettings
        {
            HideAction = action,
            HideMode = mode,
            SelectedElements = mode == HideMode.Elements ? selected : new List<ElementInfo>(),
            SelectedCategoryIds = mode == HideMode.Category ? selected.Select(e => e.CategoryId).Distinct().ToList() : new List<long>(),
            ViewInfos = dataService.GetSupportedViews().Where(v => views.Contains(v.ViewName)).ToList(),
        });
        Assert.Equal(1, finished);
    }

    [Fact]
    public void Hide_then_unhide_the_selected_elements_and_then_their_categories_in_two_views()
    {
        var wall = Add("W1", BuiltInCategory.OST_Walls);
        var door = Add("D1", BuiltInCategory.OST_Doors);
        var other = Add("W2", BuiltInCategory.OST_Walls);
        uiDoc.Selection.SetElementIds(new List<ElementId> { wall.Id, door.Id });
        var views = new[] { level1, level2 };

        Run(HideAction.Hide, HideMode.Elements, "Level 1", "Level 2");
        Assert.All(views, v => Assert.True(wall.IsHidden(v) && door.IsHidden(v) && !other.IsHidden(v)));
        Run(HideAction.Unhide, HideMode.Elements, "Level 1", "Level 2");
        Assert.All(views, v => Assert.False(wall.IsHidden(v) || door.IsHidden(v)));

        Run(HideAction.Hide, HideMode.Category, "Level 1", "Level 2");
        Assert.All(views, v => Assert.True(v.GetCategoryHidden(wall.Category.Id) && v.GetCategoryHidden(door.Category.Id)));
        Run(HideAction.Unhide, HideMode.Category, "Level 1", "Level 2");
        Assert.All(views, v => Assert.False(v.GetCategoryHidden(wall.Category.Id) || v.GetCategoryHidden(door.Category.Id)));

        Assert.Empty(reporting.Reports);
        Assert.Empty(reporting.Exceptions);
        Assert.False(doc.IsModifiable);
    }

    [Fact]
    public void Views_that_cannot_hide_the_selection_are_reported_and_the_others_are_done()
    {
        // A text note drawn in Level 1 can't be hidden in Level 2; a template keeps Level 3's categories.
        var note = Add("Note", BuiltInCategory.OST_TextNotes, level1);
        var level3 = doc.Add(new ViewPlan { Name = "Level 3", ViewTemplateId = doc.Add(new ViewPlan { Name = "Template", IsTemplate = true }).Id });
        uiDoc.Selection.SetElementIds(new List<ElementId> { note.Id });

        Run(HideAction.Hide, HideMode.Elements, "Level 1", "Level 2");
        Run(HideAction.Hide, HideMode.Category, "Level 2", "Level 3");

        Assert.True(note.IsHidden(level1));
        Assert.True(level2.GetCategoryHidden(note.Category.Id));
        Assert.False(level3.GetCategoryHidden(note.Category.Id));
        Assert.Equal(new[] { ("Level 2", LangDictHV.NothingToHideInView), ("Level 3", LangDictHV.ViewControlledByViewTemplate) },
            reporting.Reports.Select(r => (r.ViewName, r.Description)));
    }

    [Fact]
    public void Category_mode_excludes_and_unticks_the_views_whose_template_keeps_their_categories()
    {
        doc.Add(new ViewPlan { Name = "Level 3", ViewTemplateId = doc.Add(new ViewPlan { Name = "Template", IsTemplate = true }).Id });
        var viewModel = new MainViewModel { Views = dataService.GetSupportedViews() };
        viewModel.Views.ForEach(v => v.IsChecked = true);

        viewModel.HideMode = HideMode.Category;

        Assert.Equal(new[] { ("Level 1", true), ("Level 2", true), ("Level 3", false) }, viewModel.Views.Select(v => (v.ViewName, v.Include)));
        Assert.Equal(new[] { "Level 1", "Level 2" }, viewModel.Views.Where(v => v.IsChecked).Select(v => v.ViewName));
    }

    [Fact]
    public void A_cancelled_run_signals_cancel_not_finish_and_reports_nothing()
    {
        var wall = Add("W1", BuiltInCategory.OST_Walls);
        uiDoc.Selection.SetElementIds(new List<ElementId> { wall.Id });
        progress.PressCancel = true;
        int finished = 0, canceled = 0;
        provider.TaskFinished += () => finished++;
        provider.TaskCanceled += () => canceled++;

        provider.Apply(new HideInViewsSettings { SelectedElements = dataService.GetSelectedElements(), ViewInfos = dataService.GetSupportedViews() });

        Assert.Equal((0, 1), (finished, canceled));
        Assert.False(wall.IsHidden(level1) || wall.IsHidden(level2));
        Assert.Empty(reporting.Reports);
        Assert.Empty(reporting.Exceptions);
        Assert.False(doc.IsModifiable);
    }

    [Fact]
    public void The_button_answers_through_its_loader_proxies_available_only_with_a_selection_in_a_project()
    {
        var session = new UIApplication(new RevitApplication());
        var controlled = new UIControlledApplication(session);
        controlled.ControlledApplication.LogFilename = Path.Combine(Directory.CreateTempSubdirectory("AlneNexOneHideInViewsStart").FullName, "journal.0001.txt");
        new Main().OnStartup(controlled);
        var loader = typeof(Main).Assembly;
        var availability = (IExternalCommandAvailability)Activator.CreateInstance(
            loader.GetType("AlneNex.One.HideInViews.ExternalCommands.AvailableIfProjectElementSelected", throwOnError: true)!)!;
        var command = (IExternalCommand)Activator.CreateInstance(
            loader.GetType("AlneNex.One.HideInViews.ExternalCommands.HideInViewsExternalCommand", throwOnError: true)!)!;

        Assert.False(availability.IsCommandAvailable(session, new CategorySet()));
        var project = new Document("Project1");
        var ui = session.OpenDocument(project);
        Assert.False(availability.IsCommandAvailable(session, new CategorySet()));
        ui.Selection.SetElementIds(new List<ElementId> { project.Add(new Element { Name = "W1" }).Id });
        Assert.True(availability.IsCommandAvailable(session, new CategorySet()));
        var family = new Document("Family1", isFamilyDocument: true);
        session.OpenDocument(family).Selection.SetElementIds(new List<ElementId> { family.Add(new Element { Name = "E" }).Id });
        Assert.False(availability.IsCommandAvailable(session, new CategorySet()));

        string message = null;
        Assert.Equal(Result.Cancelled, command.Execute(new ExternalCommandData(session), ref message, new ElementSet()));
        Assert.Contains("licence", message);
    }
}

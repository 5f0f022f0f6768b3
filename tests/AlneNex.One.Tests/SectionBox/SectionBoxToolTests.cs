using AlneNex.Loader;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.SectionBox.Models;
using AlneNex.One.SectionBox.Services;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using SharedEvent = AlneNex.One.Commons.Core.RevitApplication;

namespace AlneNex.One.Tests.SectionBox;

/// <summary>
/// The section box tool as its dialog drives it: the provider queues requests on the add-in's shared
/// external event, which fits the box (or toggles it) in the active document of the stand-in session.
/// </summary>
[Collection(RevitSession.Name)]
public class SectionBoxToolTests
{
    private readonly UIApplication app;
    private readonly Document doc = new("Project1");
    private readonly UIDocument uiDoc;
    private readonly View3D view;
    private readonly DataService dataService;
    private readonly SectionBoxProvider provider;

    public SectionBoxToolTests()
    {
        app = new UIApplication(new RevitApplication());
        GeneralFunction.AddApplication(Path.Combine(Directory.CreateTempSubdirectory("AlneNexOneSectionBox").FullName, "journal.0001.txt"));
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        uiDoc = app.OpenDocument(doc);
        view = doc.Add(new View3D { Name = "{3D}" });
        view.AddParameter(new Parameter(BuiltInParameter.VIEWER_BOUND_ACTIVE, StorageType.Integer, 0));
        dataService = new DataService(new DocumentContext(app));
        // As the ribbon command builds it: no preset elements, so the current selection is used.
        provider = new SectionBoxProvider("SectionBoxer", null, GeneralFunction.GetService<ICustomLogger>());
    }

    private Element Box(XYZ min, XYZ max) => doc.Add(new Element { Name = "E", BoundingBox = new BoundingBoxXYZ { Min = min, Max = max } });

    private ViewInfo Chosen => dataService.GetViews().Single(v => v.Name == "{3D}");

    private static void AssertPoint(XYZ expected, XYZ actual) => Assert.True(expected.IsAlmostEqualTo(actual), $"{expected} != {actual}");

    /// <summary>
    /// Runs the request the way Revit does: Raise only signals, and the queue runs later, after the
    /// caller has subscribed to the outcome.
    /// </summary>
    private void RunDeferred(Action request)
    {
        ExternalEvent.Application = null;
        try { request(); }
        finally { ExternalEvent.Application = app; }
        SharedEvent.EventHandler.Raise();
    }

    [Fact]
    public void Apply_fits_a_box_holding_every_selected_element_plus_the_buffer_on_the_chosen_view()
    {
        var a = Box(new XYZ(0, 0, 0), new XYZ(1, 1, 1));
        var b = Box(new XYZ(2, 2, 2), new XYZ(3, 4, 5));
        uiDoc.Selection.SetElementIds(new List<ElementId> { a.Id, b.Id });

        provider.ApplySectionBox(dataService, Chosen, string.Empty, false, 0.5);

        var box = view.GetSectionBox();
        Assert.True(view.IsSectionBoxActive);
        AssertPoint(new XYZ(-0.5, -0.5, -0.5), box.Min);
        AssertPoint(new XYZ(3.5, 4.5, 5.5), box.Max);
        Assert.Same(view, uiDoc.ActiveView);
        Assert.False(view.IsInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate));
    }

    [Fact]
    public void Apply_on_a_duplicate_crops_and_isolates_there_and_reports_the_new_view()
    {
        var a = Box(new XYZ(0, 0, 0), new XYZ(2, 2, 2));
        var other = Box(new XYZ(10, 10, 10), new XYZ(11, 11, 11));
        uiDoc.Selection.SetElementIds(new List<ElementId> { a.Id });
        var reported = new List<ViewInfo>();
        provider.TaskFinished += reported.Add;

        RunDeferred(() => provider.ApplySectionBox(dataService, Chosen, "3D Copy 1", true, 1));

        var copy = doc.AllElements.OfType<View3D>().Single(v => v.Name == "3D Copy 1");
        Assert.False(view.IsSectionBoxActive);
        AssertPoint(new XYZ(-1, -1, -1), copy.GetSectionBox().Min);
        AssertPoint(new XYZ(3, 3, 3), copy.GetSectionBox().Max);
        Assert.Same(copy, uiDoc.ActiveView);
        Assert.True(copy.IsElementVisibleInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate, a.Id));
        Assert.False(copy.IsElementVisibleInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate, other.Id));
        var info = Assert.Single(reported);
        Assert.Equal(copy.Id.Value, info.Id);
        Assert.Equal("3D Copy 1", info.Name);
    }

    [Fact]
    public void Toggle_switches_the_active_views_box_off_and_is_offered_only_on_a_3D_view()
    {
        uiDoc.ActiveView = doc.Add(new ViewPlan { Name = "Level 1" });
        Assert.False(dataService.IsActiveView3D());

        uiDoc.ActiveView = view;
        view.AddParameter(new Parameter(BuiltInParameter.VIEWER_BOUND_ACTIVE, StorageType.Integer, 1));
        Assert.True(dataService.IsActiveView3D());

        provider.ToggleSectionBox(dataService);

        Assert.Equal(0, view.get_Parameter(BuiltInParameter.VIEWER_BOUND_ACTIVE).AsInteger());
    }

    [Fact]
    public void With_nothing_to_crop_the_request_fails_quietly_and_leaves_the_model_as_it_was()
    {
        var reported = new List<ViewInfo>();
        provider.TaskFinished += reported.Add;

        // Nothing selected.
        RunDeferred(() => provider.ApplySectionBox(dataService, Chosen, "3D Copy 1", false, 1));

        // Only an element deleted since it was selected: the duplicate made first is rolled back.
        var gone = Box(XYZ.Zero, new XYZ(1, 1, 1));
        var withDeleted = new SectionBoxProvider("SectionBoxer", new List<Element> { gone }, GeneralFunction.GetService<ICustomLogger>());
        withDeleted.TaskFinished += reported.Add;
        using (var t = new Transaction(doc, "delete")) { t.Start(); doc.Delete(gone.Id); t.Commit(); }
        RunDeferred(() => withDeleted.ApplySectionBox(dataService, Chosen, "3D Copy 1", false, 1));

        Assert.Empty(reported);
        Assert.False(view.IsSectionBoxActive);
        Assert.Equal(new[] { "{3D}" }, doc.AllElements.OfType<View3D>().Select(v => v.Name));
        Assert.False(doc.IsModifiable);
    }

    [Fact]
    public void The_button_answers_through_its_loader_proxies_available_only_on_a_3D_view_and_the_refused_licence_stops_the_command()
    {
        var session = new UIApplication(new RevitApplication());
        var controlled = new UIControlledApplication(session);
        controlled.ControlledApplication.LogFilename = Path.Combine(Directory.CreateTempSubdirectory("AlneNexOneSectionBoxStart").FullName, "journal.0001.txt");
        new Main().OnStartup(controlled);
        var loader = typeof(Main).Assembly;
        var availability = (IExternalCommandAvailability)Activator.CreateInstance(
            loader.GetType("AlneNex.One.SectionBox.ExternalCommands.AvailableIfThreeDViewOpened", throwOnError: true)!)!;
        var command = (IExternalCommand)Activator.CreateInstance(
            loader.GetType("AlneNex.One.SectionBox.ExternalCommands.SectionBoxExternalCommand", throwOnError: true)!)!;

        Assert.False(availability.IsCommandAvailable(session, new CategorySet()));
        var project = new Document("Project1");
        var ui = session.OpenDocument(project);
        ui.ActiveView = project.Add(new ViewPlan { Name = "Level 1" });
        Assert.False(availability.IsCommandAvailable(session, new CategorySet()));
        ui.ActiveView = project.Add(new View3D { Name = "{3D}" });
        Assert.True(availability.IsCommandAvailable(session, new CategorySet()));

        string message = null;
        Assert.Equal(Result.Cancelled, command.Execute(new ExternalCommandData(session), ref message, new ElementSet()));
        Assert.Contains("licence", message);
    }
}

using AlneNex.Loader;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Progress;
using AlneNex.One.Tests.Start;
using AlneNex.One.ViewAligner.Interfaces;
using AlneNex.One.ViewAligner.Services;
using AlneNex.One.ViewAligner.ViewModels;
using AlneNex.Revit.SheetsAndViews.Models;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.ViewAligner;

/// <summary>
/// The aligner as its window drives it: the view model hands the reference and the ticked views to
/// the provider, whose request runs on the add-in's shared external event in the stand-in session.
/// </summary>
[Collection(RevitSession.Name)]
public class ViewAlignerTests
{
    private readonly Document doc = new("Project1");
    private readonly DocumentContext context;
    private readonly Progress progress = new();
    private readonly Reporting reporting = new();
    private readonly Element scopeBox;

    public ViewAlignerTests()
    {
        var app = new UIApplication(new RevitApplication());
        GeneralFunction.AddApplication(Path.Combine(Directory.CreateTempSubdirectory("AlneNexOneViewAligner").FullName, "journal.0001.txt"));
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        app.OpenDocument(doc);
        context = new DocumentContext(app);
        scopeBox = doc.Add(new Element { Name = "Scope Box 1", Category = Category.GetCategory(doc, BuiltInCategory.OST_VolumeOfInterest) });
    }

    /// <summary>The progress window: the work runs once it is "drawn"; a cancel press can be set in advance.</summary>
    private sealed class Progress : IProgressWindowService
    {
        public bool PressCancel;
        public bool Closed;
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
        public void OnTaskCompleted() => Closed = true;
    }

    private sealed class Reporting : IReportingService
    {
        public readonly List<AlignReport> Reports = new();
        public readonly List<Exception> Exceptions = new();
        public void Report(string message) { }
        public void Report(Exception ex) => Exceptions.Add(ex);
        public void Report(List<AlignReport> reports, string title) => Reports.AddRange(reports);
    }

    /// <summary>A view on a sheet of its own, its viewport's box centred at (x, y).</summary>
    private Viewport Placed(string name, ViewType type, double x, double y, bool hasScopeBox = true)
    {
        var sheet = ViewSheet.Create(doc, ElementId.InvalidElementId);
        sheet.SheetNumber = "A" + (100 + doc.AllElements.OfType<ViewSheet>().Count());
        var view = doc.Add(new View(type) { Name = name });
        if (hasScopeBox) view.AddParameter(new Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP, StorageType.ElementId, ElementId.InvalidElementId));
        return Viewport.Create(doc, sheet.Id, view.Id, new XYZ(x, y, 0));
    }

    private ViewAlignerViewModel Aligner(string reference, params string[] targets)
    {
        var logger = GeneralFunction.GetService<ICustomLogger>();
        var viewModel = new ViewAlignerViewModel(new DataService(context), new ViewAlignProvider(context, progress, reporting, logger), logger);
        viewModel.ReferenceView = viewModel.Views.Single(v => v.Name == reference);
        foreach (var view in viewModel.Views.Where(v => targets.Contains(v.Name))) view.IsChecked = true;
        return viewModel;
    }

    private static void AssertAt(XYZ expected, Viewport viewport) =>
        Assert.True(expected.IsAlmostEqualTo(viewport.GetBoxCenter()), $"{expected} != {viewport.GetBoxCenter()}");

    [Fact]
    public void Two_viewports_on_two_sheets_end_at_the_references_position_with_its_title()
    {
        var reference = Placed("Level 1", ViewType.FloorPlan, 1, 1);
        reference.LabelOffset = new XYZ(0.1, -0.2, 0);
        reference.LabelLineLength = 0.3;
        var level2 = Placed("Level 2", ViewType.FloorPlan, 2, 3);
        var section = Placed("Section 1", ViewType.Section, 0.4, 0.2);
        var aligner = Aligner("Level 1", "Level 2", "Section 1");
        aligner.AlignTitles = true;

        aligner.Align();

        AssertAt(new XYZ(1, 1, 0), level2);
        AssertAt(new XYZ(1, 1, 0), section);
        AssertAt(new XYZ(1, 1, 0), reference);
        Assert.All(new[] { level2, section }, v => Assert.Equal((0.3, new XYZ(0.1, -0.2, 0).ToString()), (v.LabelLineLength, v.LabelOffset.ToString())));
        Assert.Empty(reporting.Reports);
        Assert.True(progress.Closed);
        Assert.False(doc.IsModifiable);
        // The list is read again after the run, keeping the reference and the ticks.
        Assert.Equal("Level 1", aligner.ReferenceView.Name);
        Assert.Equal(new[] { "Level 2", "Section 1" }, aligner.TargetViews.Select(v => v.Name));
    }

    [Fact]
    public void A_view_that_cant_take_the_scope_box_is_reported_with_its_reason_and_still_aligned()
    {
        var reference = Placed("Level 1", ViewType.FloorPlan, 1, 1);
        doc.GetElement(reference.ViewId).AddParameter(new Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP, StorageType.ElementId, scopeBox.Id));
        var level2 = Placed("Level 2", ViewType.FloorPlan, 2, 3);
        var drafting = Placed("Detail 1", ViewType.DraftingView, 3, 2, hasScopeBox: false);
        var aligner = Aligner("Level 1", "Level 2", "Detail 1");
        aligner.ApplyScopeBox = true;

        aligner.Align();

        Assert.Equal(scopeBox.Id, doc.GetElement(level2.ViewId).get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP).AsElementId());
        var report = Assert.Single(reporting.Reports);
        Assert.Equal(("Detail 1", doc.GetElement(drafting.ViewId).UniqueId), (report.ElementName, report.ElementUniqueId));
        Assert.Equal(ReportStates.Error, report.ReportState);
        Assert.Equal("A view has a not applicable scope box.", report.Message);
        AssertAt(new XYZ(1, 1, 0), level2);
        AssertAt(new XYZ(1, 1, 0), drafting);
    }

    [Fact]
    public void A_reference_without_a_scope_box_is_the_one_reported()
    {
        Placed("Level 1", ViewType.FloorPlan, 1, 1, hasScopeBox: false);
        Placed("Level 2", ViewType.FloorPlan, 2, 3);
        var aligner = Aligner("Level 1", "Level 2");
        aligner.ApplyScopeBox = true;

        aligner.Align();

        var report = Assert.Single(reporting.Reports);
        Assert.Equal(("Level 1", ReportStates.Error), (report.ElementName, report.ReportState));
        Assert.Equal("The reference view is not valid. It might have been deleted or moved.", report.Message);
    }

    [Fact]
    public void By_model_coordinates_a_view_that_mode_does_not_fit_is_aligned_by_its_viewport_with_a_warning()
    {
        Placed("Level 1", ViewType.FloorPlan, 1, 1);
        var level2 = Placed("Level 2", ViewType.FloorPlan, 2, 3);
        var threeD = Placed("{3D}", ViewType.ThreeD, 3, 2);
        var aligner = Aligner("Level 1", "Level 2", "{3D}");
        aligner.AlignmentMode = AlignmentMode.ModelCoordinates;

        aligner.Align();

        AssertAt(new XYZ(1, 1, 0), level2);
        AssertAt(new XYZ(1, 1, 0), threeD);
        var report = Assert.Single(reporting.Reports);
        Assert.Equal(("{3D}", ReportStates.Warning), (report.ElementName, report.ReportState));
        Assert.Contains("diffrent alignment modes", report.Message);
    }

    [Fact]
    public void Cancelling_in_the_progress_window_leaves_every_view_where_it_was_and_reports_nothing()
    {
        Placed("Level 1", ViewType.FloorPlan, 1, 1);
        var level2 = Placed("Level 2", ViewType.FloorPlan, 2, 3);
        var aligner = Aligner("Level 1", "Level 2");
        progress.PressCancel = true;

        aligner.Align();

        AssertAt(new XYZ(2, 3, 0), level2);
        Assert.Empty(reporting.Reports);
        Assert.Empty(reporting.Exceptions);
        Assert.True(progress.Closed);
        Assert.False(doc.IsModifiable);
    }
}

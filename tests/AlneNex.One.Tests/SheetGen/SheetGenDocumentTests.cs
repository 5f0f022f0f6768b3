using AlneNex.One.Commons.Container;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Core.Models;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.Tests.Start;
using System.Globalization;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Support;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using SharedEvent = AlneNex.One.Commons.Core.RevitApplication;

namespace AlneNex.One.Tests.SheetGen;

/// <summary>
/// The sheet manager's changes applied to the document as the main window applies them: the rows go to
/// the creation job that the command registers, queued on the add-in's shared external event. The
/// document holds the template sheet A101 "Plans" (its "Drawn By" is "JD") with the floor plan
/// "Level 1" placed on it, and the placeholder P201 "Details".
/// </summary>
[Collection(RevitSession.Name)]
public class SheetGenDocumentTests : IDisposable
{
    private readonly Document doc = new("Project1");
    private readonly UIApplication uiApplication = new(new RevitApplication());
    private readonly ViewSheet template;
    private readonly ViewSheet placeholder;
    private readonly View plan;

    public SheetGenDocumentTests()
    {
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        template = ViewSheet.Create(doc, ElementId.InvalidElementId);
        template.SheetNumber = "A101";
        template.Name = "Plans";
        template.AddParameter(new Parameter("Drawn By", StorageType.String, "JD"));
        plan = doc.Add(new View(ViewType.FloorPlan) { Name = "Level 1" });
        Viewport.Create(doc, template.Id, plan.Id, new XYZ(1, 1, 0));
        placeholder = ViewSheet.CreatePlaceholder(doc);
        placeholder.SheetNumber = "P201";
        placeholder.Name = "Details";
        uiApplication.OpenDocument(doc).ActiveView = plan;
        ParametersManagerService.Reset();
        ParametersManagerService.Instance.Load(doc);
        Start();
    }

    public void Dispose() => ParametersManagerService.Reset();

    /// <summary>
    /// MainCommand's start on the active document, up to its window.
    /// </summary>
    private void Start()
    {
        DocumentAccessProvider.Instance.Init(uiApplication);
        SheetsRepository.Load(DocumentAccessProvider.Instance.CurrentDocument);
        SheetGenServices.RegisterJobs(ContainerHolder.SecondaryContainer, DocumentAccessProvider.Instance.CurrentDocument);
    }

    private SheetInfo Row(string number) => SheetsRepository.Sheets.Single(s => s.SheetNumber == number);

    private List<SheetInfo> NewRows(CreateSheetOptions<SheetInfo> options)
    {
        var creator = ContainerHolder.SecondaryContainer.GetService<ISheetInfoCreator>();
        creator.ExistingSheetNumbers = SheetsRepository.Sheets.Select(s => s.SheetNumber).ToHashSet();
        var rows = creator.Create(options).ToList();
        SheetsRepository.Sheets.AddRange(rows);
        return rows;
    }

    private (bool success, IList<FailedSheetReport> reports) Apply(IEnumerable<SheetInfo> rows)
    {
        (bool, IList<FailedSheetReport>) finished = default;
        var job = (CreateSheetsEvent)ContainerHolder.SecondaryContainer.GetService<CreateSheetsJob<SheetInfo>>(false);
        job.Set(rows);
        job.ExecutionFinished += (success, _, reports) => finished = (success, reports.ToList());
        GeneralFunction.RaiseEvent(SharedEvent.EventHandler, job);
        SharedEvent.EventHandler.Raise();
        return finished;
    }

    private ViewSheet SheetInDocument(string number) =>
        doc.AllElements.OfType<ViewSheet>().Single(s => s.SheetNumber == number && !s.IsPlaceholder);

    [Fact]
    public void Sheets_made_from_a_template_and_from_a_placeholder_are_created_in_the_document()
    {
        var fromTemplate = NewRows(new CreateSheetOptions<SheetInfo>(Row("A101"), 1) { PopulateViews = true });
        var fromPlaceholder = NewRows(new CreateFromPlaceholderOptions
        {
            Template = Row("A101"),
            Placeholder = new PlaceholderSheet { SheetId = placeholder.Id.Value, SheetNumber = "P201", Name = "Details" },
            NumberToCreate = 1
        });

        var (success, reports) = Apply(fromTemplate.Concat(fromPlaceholder));

        Assert.True(success, string.Join("; ", reports.Select(r => r.Warning)));
        var copy = SheetInDocument("A101-001");
        var details = SheetInDocument("P201");
        Assert.Equal(("Plans", "Details"), (copy.Name, details.Name));
        Assert.DoesNotContain(doc.AllElements.OfType<ViewSheet>(), s => s.IsPlaceholder);
        var placed = Assert.Single(doc.AllElements.OfType<Viewport>(), v => v.SheetId == copy.Id);
        Assert.NotEqual(plan.Id, placed.ViewId);
        Assert.All(fromTemplate.Concat(fromPlaceholder), r => Assert.Equal(UpdateStates.Updated, r.UpdateState));
        Assert.Equal(copy.Id.Value, fromTemplate[0].SheetId);
    }

    [Fact]
    public void Two_placeholders_ticked_in_the_placeholder_tab_without_a_template_become_sheets_with_their_numbers_and_names()
    {
        var second = ViewSheet.CreatePlaceholder(doc);
        second.SheetNumber = "P202";
        second.Name = "Sections";
        // The tab's rows as PlaceholdersViewModel.Initialize makes them (its "none" template) and
        // ticks them; MainWindowViewModel makes the rows of the options its Create publishes.
        var none = new SheetInfo { SheetId = -1L, Name = "None", Template = new SheetTemplate { Name = "None", Path = string.Empty } };
        var rows = new[] { placeholder, second }
            .SelectMany(p => NewRows(new CreateFromPlaceholderOptions
            {
                Placeholder = new PlaceholderSheet { SheetId = p.Id.Value, SheetNumber = p.SheetNumber, Name = p.Name },
                Template = none,
                IsChecked = true
            }))
            .ToList();

        var (success, reports) = Apply(rows);

        Assert.True(success, string.Join("; ", reports.Select(r => r.Warning)));
        Assert.Equal(("Details", "Sections"), (SheetInDocument("P201").Name, SheetInDocument("P202").Name));
        Assert.DoesNotContain(doc.AllElements.OfType<ViewSheet>(), s => s.IsPlaceholder);
    }

    [Fact]
    public void A_value_typed_for_a_sheet_parameter_marks_the_row_changed_and_is_written_when_the_changes_are_applied()
    {
        var drawnBy = ParametersManagerService.Instance.AllParameters.Single(p => p.Name == "Drawn By");
        new SheetInfoParameterService(doc).EnsureAndPopulate(SheetsRepository.Sheets, [drawnBy]);
        var row = Row("A101");

        row.Parameters.Single(p => p.Parameter.Equals(drawnBy)).SetValue("AB", row);
        var (success, reports) = Apply(SheetsRepository.Sheets);

        Assert.True(success, string.Join("; ", reports.Select(r => r.Warning)));
        Assert.Equal("AB", template.LookupParameter("Drawn By").AsString());
    }

    /// <summary>
    /// The title block cell's combo lists the title block types the cache holds; a pick sets the
    /// row's value, as the cell's binding does. "None", the combo's first entry, removes the title
    /// block.
    /// </summary>
    [Theory]
    [InlineData("A0", "A0")]
    [InlineData("None", null)]
    public void A_title_block_picked_in_a_sheet_row_marks_it_changed_and_is_placed_on_the_sheet_and_None_removes_it_when_the_changes_are_applied(string picked, string placed)
    {
        var category = Category.GetCategory(doc, BuiltInCategory.OST_TitleBlocks);
        var a1 = doc.Add(new FamilySymbol { Name = "A1", Category = category });
        doc.Add(new FamilySymbol { Name = "A0", Category = category });
        doc.Add(new FamilyInstance { Symbol = a1, OwnerViewId = template.Id, Location = new LocationPoint(XYZ.Zero) });
        new SheetInfoParameterService(doc).EnsureAndPopulate(SheetsRepository.Sheets, [Constants.TitleBlock]);
        var row = Row("A101");
        var titleBlock = row.Parameters.Single(p => p.Parameter.Equals(Constants.TitleBlock));
        Assert.Equal(("A1", UpdateStates.Updated), (titleBlock.Value.StringValue, row.UpdateState));

        titleBlock.Value = ParameterValuesCacheService.GetCachedValues(titleBlock.Type).Single(v => v.StringValue == picked);
        var (success, reports) = Apply(SheetsRepository.Sheets);

        Assert.True(success, string.Join("; ", reports.Select(r => r.Warning)));
        Assert.Equal(placed, template.FindTitleBlocks().SingleOrDefault()?.Symbol.Name);
    }

    /// <summary>
    /// Two starts in one session: after the first has filled this document's title block cell, a
    /// start on another document offers that document's types in its sheet's cell, after the empty
    /// and several-values entries, and shows the one its sheet holds.
    /// </summary>
    [Fact]
    public void A_start_on_another_document_offers_its_title_block_types_in_the_title_block_cell()
    {
        TitleBlockTypes(doc, "TB-A1", "TB-A3");
        Assert.Equal(["TB-A1", "TB-A3"], Offered(TitleBlockCell("A101")));
        var other = new Document("Project2");
        var sheet = ViewSheet.Create(other, ElementId.InvalidElementId);
        sheet.SheetNumber = "S101";
        var a1 = TitleBlockTypes(other, "A0 Landscape", "A1 Landscape", "A2 Portrait")[1];
        other.Add(new FamilyInstance { Symbol = a1, OwnerViewId = sheet.Id, Location = new LocationPoint(XYZ.Zero) });
        uiApplication.OpenDocument(other);

        Start();

        var cell = TitleBlockCell("S101");
        Assert.Equal(["A0 Landscape", "A1 Landscape", "A2 Portrait"], Offered(cell));
        Assert.Equal("A1 Landscape", cell.Value.StringValue);
    }

    private static FamilySymbol[] TitleBlockTypes(Document document, params string[] names) =>
        names.Select(name => document.Add(new FamilySymbol { Name = name, Category = Category.GetCategory(document, BuiltInCategory.OST_TitleBlocks) })).ToArray();

    /// <summary>
    /// The row's title block cell as the main window fills it, through the started document's services.
    /// </summary>
    private ParameterModel TitleBlockCell(string number)
    {
        ContainerHolder.SecondaryContainer.GetService<ISheetInfoParameterService>().EnsureAndPopulate(SheetsRepository.Sheets, [Constants.TitleBlock]);
        return Row(number).Parameters.Single(p => p.Parameter.Equals(Constants.TitleBlock));
    }

    private static IEnumerable<string> Offered(ParameterModel cell) =>
        ParameterValuesCacheService.GetCachedValues(cell.Type).Skip(2).Select(v => v.StringValue);

    [Fact]
    public void A_revision_ticked_on_a_sheet_row_is_assigned_to_the_sheet_beside_the_one_it_holds_when_the_changes_are_applied()
    {
        var held = Revision.Create(doc);
        var added = Revision.Create(doc);
        template.SetAdditionalRevisionIds([held.Id]);
        SheetsRepository.Load(doc);
        var revisions = Row("A101").RevisionInfo.SelectedRevisions;
        Assert.Equal([true, false], revisions.Select(r => r.IsSelected));

        revisions[1].IsSelected = true;
        var (success, reports) = Apply(SheetsRepository.Sheets);

        Assert.True(success, string.Join("; ", reports.Select(r => r.Warning)));
        Assert.Equal([held.Id, added.Id], template.GetAdditionalRevisionIds());
    }

    [Fact]
    public void A_revision_unticked_on_a_sheet_row_is_listed_for_confirmation_when_the_document_has_no_revision_clouds()
    {
        var held = Revision.Create(doc);
        template.SetAdditionalRevisionIds([held.Id]);
        SheetsRepository.Load(doc);
        Row("A101").RevisionInfo.SelectedRevisions[0].IsSelected = false;

        RevisionCloudInfo.AssignRevisionCloudsToSheets(doc, SheetsRepository.Sheets);

        Assert.Equal([held.Id], Row("A101").RevisionInfo.Add);
    }

    [Fact]
    public void Checked_sheets_saved_as_a_new_sheet_set_become_a_set_of_the_document()
    {
        var views = new ViewSet();
        views.Insert(template);
        var setting = doc.PrintManager.ViewSheetSetting;
        setting.CurrentViewSheetSet = setting.InSession;
        setting.CurrentViewSheetSet.Views = views;
        var createEvent = new CreateViewSheetSetEvent { Name = "Issue 1", Setting = setting };
        var reports = -1;
        createEvent.TaskFinished += r => reports = r.Count;

        GeneralFunction.RaiseEvent(SharedEvent.EventHandler, createEvent);
        SharedEvent.EventHandler.Raise();

        var set = Assert.Single(doc.AllElements.OfType<ViewSheetSet>());
        Assert.Equal(("Issue 1", 0, true), (set.Name, reports, createEvent.Success));
        Assert.Equal([template.Id], set.Views.Cast<View>().Select(v => v.Id));
    }

    [Fact]
    public void A_sheet_duplicated_without_its_views_gets_empty_copies_and_a_row_taking_a_number_the_document_holds_is_refused()
    {
        var copies = NewRows(new CreateSheetOptions<SheetInfo>(Row("A101"), 2));
        var clash = new SheetInfo { SheetNumber = "A101", Name = "Clash", UpdateState = UpdateStates.ToAdd };

        var (success, reports) = Apply(copies.Append(clash));

        Assert.False(success);
        Assert.Equal(("A101", "Clash"), (Assert.Single(reports).SheetNumber, reports[0].SheetName));
        Assert.DoesNotContain(doc.AllElements.OfType<ViewSheet>(), s => s.Name == "Clash");
        foreach (var number in new[] { "A101-001", "A101-002" })
        {
            var copy = SheetInDocument(number);
            Assert.Equal("Plans", copy.Name);
            Assert.DoesNotContain(doc.AllElements.OfType<Viewport>(), v => v.SheetId == copy.Id);
        }
    }

    [Fact]
    public void A_sheet_marked_to_trash_is_deleted_from_the_document_and_its_row_dropped()
    {
        var row = Row("A101");
        row.UpdateState = UpdateStates.ToTrash;

        var (success, reports) = Apply([row]);

        Assert.True(success, string.Join("; ", reports.Select(r => r.Warning)));
        Assert.DoesNotContain(doc.AllElements.OfType<ViewSheet>(), s => s.SheetNumber == "A101");
        Assert.DoesNotContain(row, SheetsRepository.Sheets);
    }

    [Fact]
    public void Placeholders_deleted_from_the_placeholders_tab_leave_the_document()
    {
        (bool success, ICollection<FailedSheetReport> reports) finished = default;
        var job = ContainerHolder.SecondaryContainer.GetService<DeleteSheetsEvent<PlaceholderSheet>>();
        job.Set([new PlaceholderSheet { SheetId = placeholder.Id.Value, SheetNumber = "P201", Name = "Details" }]);
        job.ExecutionFinished += (success, reports) => finished = (success, reports);
        GeneralFunction.RaiseEvent(SharedEvent.EventHandler, job);
        SharedEvent.EventHandler.Raise();

        Assert.Equal((true, 0), (finished.success, finished.reports?.Count));
        Assert.Null(doc.GetElement(placeholder.Id));
    }

    [Fact]
    public void A_sheet_the_document_refuses_to_delete_fails_with_the_reason()
    {
        doc.IsReadOnly = true;
        var row = Row("A101");
        row.UpdateState = UpdateStates.ToTrash;
        var deleter = ContainerHolder.SecondaryContainer.GetService<SheetDeletionService>();

        var result = Assert.Single(deleter.DeleteSheets([row], null).Results);

        Assert.Equal((false, "The document is read-only."), (result.Success, result.Error));
        Assert.NotNull(doc.GetElement(template.Id));
    }

    [Fact]
    public void The_sheet_creation_timing_report_keeps_each_number_in_its_own_column_where_the_decimal_separator_is_a_comma()
    {
        var culture = CultureInfo.CurrentCulture;
        var name = "sheetgen-timing-" + Guid.NewGuid().ToString("N");
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var tracker = new SheetCreationTracker(true, false);
            tracker.StartTrackingInitProcess();
            Thread.Sleep(20);
            tracker.StopTrackingInitProcess();
            tracker.StartTrackingCreateProcess();
            Thread.Sleep(20);
            tracker.TrackCreateProcess(new SheetCreationResult<SheetInfo>(Row("A101")) { CreatedSheetId = template.Id, CreationMethod = CreationMethod.DirectDuplicate });
            tracker.StopTrackingCreateProcess();

            tracker.ExportLoggedData(name);

            var lines = File.ReadAllLines(Path.Combine(Path.GetTempPath(), name + ".csv"));
            Assert.All(lines.Where(line => line.Contains(',')), line => Assert.Equal(4, line.Split(',').Length));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            File.Delete(Path.Combine(Path.GetTempPath(), name + ".csv"));
        }
    }
}

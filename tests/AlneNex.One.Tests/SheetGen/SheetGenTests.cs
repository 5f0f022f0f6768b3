using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Support;
using Xunit;
using PlaceholderSheetCreator = AlneNex.One.SheetGen.Services.PlaceholderSheetCreator;

namespace AlneNex.One.Tests.SheetGen;

/// <summary>
/// The sheet manager's rows over a document holding two sheets: A101 "Plans" and A102 "Sections",
/// each with a "Drawn By" text parameter.
/// </summary>
[Collection(RevitSession.Name)]
public class SheetGenTests : IDisposable
{
    private readonly Document doc = new();
    private readonly Transaction transaction;
    private readonly string folder = Path.Combine(Path.GetTempPath(), "sheetgen-" + Guid.NewGuid().ToString("N"));

    public SheetGenTests()
    {
        transaction = new Transaction(doc, "test");
        transaction.Start();
        Sheet("A101", "Plans", "JD");
        Sheet("A102", "Sections", "MK");
        ParametersManagerService.Reset();
        ParametersManagerService.Instance.Load(doc);
        SheetsRepository.Load(doc);
    }

    public void Dispose()
    {
        transaction.Dispose();
        ParametersManagerService.Reset();
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
    }

    private ViewSheet Sheet(string number, string name, string drawnBy)
    {
        var sheet = ViewSheet.Create(doc, ElementId.InvalidElementId);
        sheet.SheetNumber = number;
        sheet.Name = name;
        sheet.AddParameter(new Parameter("Drawn By", StorageType.String, drawnBy));
        return sheet;
    }

    private SelectionParameter DrawnBy => ParametersManagerService.Instance.AllParameters.Single(p => p.Name == "Drawn By");

    private SheetInfo Row(string number) => SheetsRepository.Sheets.Single(s => s.SheetNumber == number);

    private static SheetRenumberingService Renumbering(Document document) => new(document, new SheetParameterValueProvider());

    private HashSet<string> ExistingNumbers() => SheetsRepository.Sheets.Select(s => s.SheetNumber).ToHashSet();

    [Fact]
    public void Sheets_made_from_a_template_take_free_numbers_after_its_own_and_its_parameter_values()
    {
        ParametersManagerService.Instance.SetSheetSetActiveParameters([Constants.SheetNumber, Constants.SheetName, DrawnBy]);
        var template = Row("A101");
        var creator = new SheetInfoCreator(doc, new SheetInfoParameterService(doc), Renumbering(doc)) { ExistingSheetNumbers = ExistingNumbers() };
        creator.ExistingSheetNumbers.Add("A101-001");

        var rows = creator.Create(new CreateSheetOptions<SheetInfo>(template, 2) { PopulateViews = true });

        Assert.Equal(["A101-002", "A101-003"], rows.Select(r => r.SheetNumber));
        Assert.All(rows, r =>
        {
            Assert.Equal(("Plans", UpdateStates.ToDuplicate, template.SheetId), (r.Name, r.UpdateState, r.Template.TemplateSheetId));
            Assert.True(r.Template.PopulateViews);
            Assert.Equal("JD", r.Parameters.Single(p => p.Parameter.Equals(DrawnBy)).Value.DisplayValue);
        });
    }

    [Fact]
    public void A_sheet_made_from_a_placeholder_takes_its_number_and_name_and_is_not_a_clash_with_it()
    {
        var placeholderSheet = ViewSheet.CreatePlaceholder(doc);
        placeholderSheet.SheetNumber = "P201";
        placeholderSheet.Name = "Details";
        var placeholder = new PlaceholderSheet { SheetId = placeholderSheet.Id.Value, SheetNumber = "P201", Name = "Details" };
        var creator = new SheetInfoCreator(doc, new SheetInfoParameterService(doc), Renumbering(doc)) { ExistingSheetNumbers = ExistingNumbers() };

        var row = Assert.Single(creator.Create(new CreateFromPlaceholderOptions { Template = Row("A101"), Placeholder = placeholder, NumberToCreate = 1 }));

        Assert.Equal(("P201", "Details", UpdateStates.ToAdd), (row.SheetNumber, row.Name, row.UpdateState));
        Assert.Equal((Row("A101").SheetId, placeholderSheet.Id.Value), (row.Template.TemplateSheetId, row.Template.PlaceholderId));
        Assert.Empty(new SheetNumberValidationService(doc, null).FindDuplicatesWithDocument([row]));
    }

    [Fact]
    public void A_new_sheet_or_a_renumbered_one_taking_a_number_the_document_holds_is_refused()
    {
        var validation = new SheetNumberValidationService(doc, null);
        var unchanged = Row("A101");
        var renumbered = Row("A102");
        renumbered.SheetNumber = "A101";
        var fresh = new SheetInfo { SheetNumber = "A101", Name = "New", UpdateState = UpdateStates.ToAdd };
        var free = new SheetInfo { SheetNumber = "A103", Name = "Free", UpdateState = UpdateStates.ToAdd };

        var duplicates = validation.FindDuplicatesWithDocument([renumbered, fresh, free, unchanged]);

        Assert.Equal([renumbered, fresh], duplicates.Cast<SheetInfo>());
        Assert.Equal(UpdateStates.NumberModified, renumbered.UpdateState);
    }

    [Fact]
    public void Placeholders_are_created_unnamed_with_free_numbers_and_duplicated_with_the_source_values()
    {
        ParametersManagerService.Instance.SetPlaceholderSetActiveParameters([Constants.SheetNumber, Constants.SheetName, DrawnBy]);
        var creator = new PlaceholderSheetCreator(doc, new PlaceholderSheetParameterService(doc), Renumbering(doc))
        {
            ExistingSheetNumbers = ["XX-001"]
        };

        var created = creator.Create(new CreateSheetOptions<PlaceholderSheet> { NumberToCreate = 2 });
        var source = created[0];
        source.Parameters.Single(p => p.Parameter.Equals(DrawnBy)).SetValue("AB", source);
        var copy = Assert.Single(creator.Duplicate(new CreateSheetOptions<PlaceholderSheet>(source, 1)));

        Assert.Equal(["XX-002", "XX-003"], created.Select(p => p.SheetNumber));
        Assert.All(created, p => Assert.Equal(("Unnamed", UpdateStates.ToAdd), (p.Name, p.UpdateState)));
        Assert.Equal(("XX-002-001", "Unnamed", "XX-002"), (copy.SheetNumber, copy.Name, copy.OriginalNumber));
        Assert.Equal("AB", copy.Parameters.Single(p => p.Parameter.Equals(DrawnBy)).Value.DisplayValue);
    }

    [Fact]
    public void Renaming_adds_prefix_and_suffix_and_replaces_text_on_every_sheet_given()
    {
        List<ISheetModel> sheets = [Row("A101"), Row("A102")];
        var viewModel = new SheetRenameViewModel(sheets, new SheetRenamingService(doc, new SheetParameterValueProvider()))
        {
            Prefix = "L1 ",
            Suffix = " (draft)",
            Replace = "Sec",
            ReplaceWith = "Cross sec"
        };

        viewModel.ApplyCmd.Execute(null);

        Assert.Equal(["L1 Plans (draft)", "L1 Cross sections (draft)"], sheets.Select(s => s.Name));
        Assert.All(sheets, s => Assert.Equal(UpdateStates.NameModified, s.UpdateState));
    }

    [Fact]
    public void Renumbering_with_a_prefix_and_a_counter_numbers_the_sheets_on_from_the_start_number()
    {
        var renumbering = Renumbering(doc);
        var request = new BuildSheetNumberRequest(
            [new SelectionParameter { Name = "B", Type = SelectionParameterType.DummyField },
             new CounterParameter { StartingNumber = "098", Type = SelectionParameterType.Counter }], "-", true);

        foreach (var sheet in SheetsRepository.Sheets)
            renumbering.BuildSheetNumber(sheet, request);

        Assert.Equal(["B-098", "B-099"], SheetsRepository.Sheets.Select(s => s.SheetNumber));
        Assert.All(SheetsRepository.Sheets, s => Assert.Equal(UpdateStates.NumberModified, s.UpdateState));
    }

    [Fact]
    public void A_sheet_name_is_built_from_parameters_with_a_separator_taking_the_place_of_the_default_one()
    {
        var request = new BuildNameRequest(
            [DrawnBy, new SelectionParameter { Name = "/", Type = SelectionParameterType.DummySeparator },
             new SelectionParameter { Name = "Name", Type = SelectionParameterType.Name }], " ", true);
        var sheet = Row("A101");

        new SheetRenamingService(doc, new SheetParameterValueProvider()).BuildName(sheet, request);

        Assert.Equal(("JD/Plans", UpdateStates.NameModified), (sheet.Name, sheet.UpdateState));
    }

    [Fact]
    public void A_view_name_is_built_from_its_parameters_and_a_taken_name_gets_the_next_free_number()
    {
        var view = doc.Add(new View(ViewType.FloorPlan) { Name = "Level 1" });
        view.AddParameter(new Parameter("Zone", StorageType.String, "North"));
        var row = new ViewManagerView(view);
        var renaming = new ViewRenamingService();

        renaming.BuildName(row, new BuildNameRequest(
            [new SelectionParameter { Name = "Zone" }, new SelectionParameter { Name = "Name", Type = SelectionParameterType.Name }], " - ", true));
        Assert.Equal(("North - Level 1", UpdateStates.NameModified), (row.ViewName, row.CurrentState));

        int number = 1;
        renaming.SetUniqueViewName(row, ["North - Level 1 1", "North - Level 1 2"], ref number);
        Assert.Equal(("North - Level 1 3", 3), (row.ViewName, number));
    }

    [Fact]
    public void Clearing_the_cache_reads_the_dropped_rows_again_from_the_document_and_keeps_the_rows_to_create()
    {
        var renamed = Row("A101");
        renamed.Name = "Draft";
        var toCreate = new SheetInfo { SheetNumber = "A103", Name = "New", UpdateState = UpdateStates.ToAdd };
        SheetsRepository.Sheets.Add(toCreate);
        SheetsRepository.Sheets.RemoveAll(s => s.UpdateState == UpdateStates.Updated || s.UpdateState.IsModified());
        ParametersManagerService.Instance.SetSheetSetActiveParameters([Constants.SheetNumber, Constants.SheetName, DrawnBy]);

        var result = new LoadData(doc, new SheetInfoParameterService(doc)) { ClearCache = true, ModifiedSheets = [renamed] }.ShowDialog();

        Assert.True(result);
        Assert.Equal(["A103", "A101", "A102"], SheetsRepository.Sheets.Select(s => s.SheetNumber));
        Assert.Same(toCreate, Row("A103"));
        Assert.Equal(("Plans", UpdateStates.Updated), (Row("A101").Name, Row("A101").UpdateState));
        Assert.Equal("JD", Row("A101").Parameters.Single(p => p.Parameter.Equals(DrawnBy)).Value.DisplayValue);
    }

    [Fact]
    public void Sheets_exported_to_excel_read_back_and_a_changed_workbook_updates_them_and_adds_the_new_rows()
    {
        ParametersManagerService.Instance.SetSheetSetActiveParameters([Constants.SheetNumber, Constants.SheetName]);
        var parameterService = new SheetInfoParameterService(doc);
        parameterService.EnsureAndPopulate(SheetsRepository.Sheets, [DrawnBy]);
        var handler = new ExcelExportImportHandler(null, null, parameterService, new PlaceholderSheetParameterService(doc)) { ExportFolder = folder };

        handler.ExportToExcel(SheetsRepository.Sheets, "Sheets");
        using (var workbook = new ClosedXML.Excel.XLWorkbook(handler.LastExportPath))
        {
            var worksheet = workbook.Worksheet(ExcelExportImportHandler.WorksheetName);
            Assert.Equal(["Id", "Sheet Number", "Sheet Name", "Drawn By"], worksheet.Row(1).Cells(1, 4).Select(c => c.GetString()));
            Assert.Equal(["A102", "Sections", "MK"], worksheet.Row(3).Cells(2, 4).Select(c => c.GetString()));
            worksheet.Cell(3, 3).Value = "Elevations";
            worksheet.Cell(3, 4).Value = "ZZ";
            worksheet.Cell(4, 2).Value = "A103";
            worksheet.Cell(4, 3).Value = "Details";
            workbook.Save();
        }
        var populated = false;

        Assert.True(handler.ImportSheetsFromExcel(handler.LastExportPath, () => populated = true));

        Assert.Equal(("Elevations", UpdateStates.NameModified), (Row("A102").Name, Row("A102").UpdateState));
        Assert.Equal("ZZ", Row("A102").Parameters.Single(p => p.Parameter.Equals(DrawnBy)).Value.DisplayValue);
        Assert.Equal(("Details", UpdateStates.ToAdd), (Row("A103").Name, Row("A103").UpdateState));
        Assert.Contains(DrawnBy, ParametersManagerService.Instance.VisibleSheetParameters);
        Assert.True(populated);
        Assert.Equal("MK", doc.AllElements.OfType<ViewSheet>().Single(s => s.SheetNumber == "A102").LookupParameter("Drawn By").AsString());
    }
}

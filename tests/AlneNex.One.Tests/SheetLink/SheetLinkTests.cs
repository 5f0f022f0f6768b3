using System.Runtime.CompilerServices;
using AlneNex.Loader;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Morta.Model;
using AlneNex.One.Morta.ViewModel;
using AlneNex.One.SheetLink;
using AlneNex.One.SheetLink.Core;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.Profile;
using AlneNex.One.SheetLink.ViewModels;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ClosedXML.Excel;
using MortaServer;
using Support;
using Xunit;
using HostApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.SheetLink;

/// <summary>
/// SheetLink over a project with two walls W1 and W2 (Mark, Comments, a read-only Area and a type
/// with Type Comments) and a "Wall Schedule" listing Mark, Comments, Area and Type Comments. The
/// tabs' view models touch their WPF controls, so the tests take their parts as the view models
/// join them: the schedules of GetSchedules, the parameters the chosen ones offer, the header and
/// series of an export, the workbook, and the import the progress window runs.
/// </summary>
[Collection(RevitSession.Name)]
public sealed class SheetLinkTests : IDisposable
{
    private const BuiltInParameter Comments = (BuiltInParameter)(-1010106);
    private const BuiltInParameter Area = (BuiltInParameter)(-1012805);
    private readonly UIApplication app = new(new HostApplication());
    private readonly Document doc = new("Tower");
    private readonly Element w1, w2;
    private readonly ViewSchedule schedule;
    private readonly string folder = Directory.CreateTempSubdirectory("sheetlink").FullName;

    public SheetLinkTests()
    {
        app.OpenDocument(doc);
        SheetLinkContext.SetApplication(app);
        var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
        var type = doc.Add(new ElementType { Name = "Generic 200", Category = walls });
        type.AddParameter(new Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS, StorageType.String, "Block"));
        w1 = Wall(walls, type, "W1", "north", 12.5);
        w2 = Wall(walls, type, "W2", "south", 8);
        schedule = ViewSchedule.CreateSchedule(doc, walls.Id);
        schedule.Name = "Wall Schedule";
        Field(ScheduleFieldType.Instance, BuiltInParameter.ALL_MODEL_MARK, "Mark");
        Field(ScheduleFieldType.Instance, Comments, "Comments");
        Field(ScheduleFieldType.Instance, Area, "Area");
        Field(ScheduleFieldType.ElementType, BuiltInParameter.ALL_MODEL_TYPE_COMMENTS, "Type Comments");
    }

    public void Dispose() => Directory.Delete(folder, true);

    private Element Wall(Category walls, ElementType type, string mark, string comment, double area)
    {
        var wall = doc.Add(new Element { Name = "Basic Wall", Category = walls, TypeId = type.Id });
        wall.AddParameter(new Parameter(BuiltInParameter.ALL_MODEL_MARK, StorageType.String, mark));
        wall.AddParameter(new Parameter(Comments, StorageType.String, comment));
        wall.AddParameter(new Parameter(Area, StorageType.Double, area) { IsReadOnly = true });
        return wall;
    }

    private void Field(ScheduleFieldType type, BuiltInParameter parameter, string name) =>
        schedule.Definition.AddField(new SchedulableField(type, new ElementId((long)parameter)) { Name = name });

    private static string Text(Element element, BuiltInParameter parameter) => element.get_Parameter(parameter).AsValueString();

    /// <summary>The Wall Schedule as the schedules tab lists it, picked.</summary>
    private CategoryCollection PickedSchedule()
    {
        var picked = new CategoryCollection { Id = schedule.Id.Value, CategoryName = schedule.Name, IsReadOnly = true };
        picked.IsSelected = true;
        return picked;
    }

    /// <summary>What the tab's export writes: the fields the picked schedule offers, as the header, for its rows.</summary>
    private string Export(CategoryCollection picked, RevitParametersModel parameters)
    {
        parameters.SetParameters(ParameterCollector.For(doc, [picked]));
        parameters.AddSelectedParametersToHeader(parameters.GetSelectedSharedParamGuids());
        var path = Path.Combine(folder, "Tower.xlsx");
        Assert.True(WorkbookWriter.Write(ExcelSettingsFactory.Create(ExportSeries.Build([picked], parameters.Header), false, true), path));
        return path;
    }

    private static void Edit(string path, Action<IXLWorksheet> edit)
    {
        using var workbook = new XLWorkbook(path);
        edit(workbook.Worksheet(1));
        workbook.Save();
    }

    [Fact]
    public void A_schedule_exported_to_excel_edited_and_imported_back_changes_the_model_and_reports_each_change()
    {
        var path = Export(PickedSchedule(), new RevitParametersModel(new()));
        using (var workbook = new XLWorkbook(path))
        {
            var sheet = workbook.Worksheet("Wall Schedule");
            Assert.True(sheet.Row(1).IsHidden);
            Assert.True(sheet.Column(1).IsHidden);
            Assert.Equal(["Mark", "Comments", "Area", "Type Comments"], Enumerable.Range(2, 4).Select(c => sheet.Cell(2, c).GetString()));
            Assert.Equal([w1.UniqueId, "W1", "north", "12.5", "Block"], Enumerable.Range(1, 5).Select(c => sheet.Cell(3, c).GetString()));
        }

        Edit(path, sheet =>
        {
            sheet.Cell(3, 3).Value = "north side";
            sheet.Cell(4, 2).Value = "W2a";
            sheet.Cell(3, 5).Value = "Brick";
        });
        var importer = new WorkbookImporter();
        var sheets = importer.Read(path, doc);
        importer.UpdateCategory(Assert.Single(sheets), doc);

        Assert.Equal("north side", Text(w1, Comments));
        Assert.Equal("W2a", Text(w2, BuiltInParameter.ALL_MODEL_MARK));
        Assert.Equal("Brick", doc.GetElement(w1.GetTypeId()).get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS).AsString());
        Assert.Equal(
            [("Comments", "north", "north side", "C3"), ("Type Comments", "Block", "Brick", "E3"), ("Mark", "W2", "W2a", "B4")],
            sheets[0].Changes.Select(c => (c.ColumnName, c.CurrentValue, c.Value, c.CellNumber)));
        Assert.All(importer.Reports, r => Assert.Equal(ReportStates.Successful, r.ReportState));
        Assert.Equal([w1.Id.Value.ToString(), w1.Id.Value.ToString(), w2.Id.Value.ToString()], importer.Reports.Select(r => r.ElementId));
        Assert.Equal("Wall Schedule", importer.Reports[0].SheetName);
    }

    [Fact]
    public void A_read_only_value_is_refused_on_import_and_reported_while_the_other_changes_are_written()
    {
        var path = Export(PickedSchedule(), new RevitParametersModel(new()));
        Edit(path, sheet =>
        {
            sheet.Cell(3, 4).Value = "99";
            sheet.Cell(4, 3).Value = "south wing";
        });
        var importer = new WorkbookImporter();

        importer.UpdateCategory(importer.Read(path, doc).Single(), doc);

        Assert.Equal(12.5, w1.get_Parameter(Area).AsDouble());
        Assert.Equal("south wing", Text(w2, Comments));
        var refused = importer.Reports.Single(r => r.RevitProperty == "Area");
        Assert.Equal(ReportStates.Error, refused.ReportState);
        Assert.Equal(RevitPublicResources.ReadOnlyParameter, refused.Description);
        Assert.Equal(("12.5", "99"), (refused.CurrentValue, refused.NewValue));
        Assert.Equal(ReportStates.Successful, importer.Reports.Single(r => r.RevitProperty == "Comments").ReportState);
    }

    [Fact]
    public void Rows_of_deleted_elements_repeated_rows_and_a_damaged_mapping_row_are_reported_and_not_imported()
    {
        var path = Export(PickedSchedule(), new RevitParametersModel(new()));
        Edit(path, sheet =>
        {
            sheet.Cell(5, 1).Value = w1.UniqueId;
            sheet.Cell(5, 2).Value = "copy";
            sheet.Cell(3, 3).Value = "first";
            var damaged = sheet.CopyTo("Damaged");
            damaged.Cell(1, 3).Value = "Comments";
        });
        using (var t = new Transaction(doc, "delete")) { t.Start(); doc.Delete(w2.Id); t.Commit(); }
        var importer = new WorkbookImporter();

        var sheets = importer.Read(path, doc);

        var change = Assert.Single(Assert.Single(sheets).Changes);
        Assert.Equal(("first", w1.Id.Value), (change.Value, change.ElementId));
        Assert.Equal(
            [("Wall Schedule", AlneNex.One.LanguageDictionary.LangDictSL.ElementNotFound, "A4"),
             ("Wall Schedule", AlneNex.One.LanguageDictionary.LangDictSL.DuplicateElementOnImport, "A5"),
             ("Damaged", AlneNex.One.LanguageDictionary.LangDictSL.HiddenCellModified, "C1")],
            importer.Reports.Select(r => (r.SheetName, r.Description, r.CellNumber)));
        Assert.All(importer.Reports, r => Assert.Equal(ReportStates.Error, r.ReportState));
    }

    [Fact]
    public void Columns_of_the_same_name_are_numbered_in_the_header_and_keep_their_number_in_a_later_export()
    {
        var parameters = new RevitParametersModel(new());
        var instance = new RevitParameter { Id = 1, Name = "Comments", Kind = "P:Comments" };
        var type = new RevitParameter { Id = 2, Name = "Comments", Kind = "P:Comments", IsType = true };
        var mark = new RevitParameter { Id = 3, Name = "Mark", Kind = "B:-1001203" };

        parameters.AddSelectedParametersToHeader([instance, type, mark]);
        Assert.Equal(["Comments", "Comments (2)", "Mark"], parameters.Header.Select(p => p.HeaderName));

        var typeAgain = new RevitParameter { Id = 2, Name = "Comments", Kind = "P:Comments", IsType = true };
        parameters.AddSelectedParametersToHeader([typeAgain]);
        Assert.Equal("Comments (2)", typeAgain.HeaderName);
    }

    [Fact]
    public void A_profile_saved_and_loaded_keeps_the_choices_and_a_legacy_profile_is_recognised_and_not_read()
    {
        var saved = new TemplateInfo
        {
            SelectedCategories = [PickedSchedule().Id],
            SelectedParameters = [new ParamExportInfo("Mark", "W1", true, false, false), new ParamExportInfo { PKind = "B:-1001203", PName = "Mark", CollId = -2000011 }],
            ExportFiles = 1,
            ExportFolder = folder,
            AlignmentMode = 2,
        };

        var profile = AlneNex.One.SheetLink.Profile.Profile.Save(folder, "Walls", saved);
        File.WriteAllText(Path.Combine(folder, "Old.xml"), "<?xml version=\"1.0\"?><TemPlateInfo />");
        File.WriteAllText(Path.Combine(folder, "OldV1.xml"), "<?xml version=\"1.0\"?><TemplateInfo><TypeSelection>Walls</TypeSelection></TemplateInfo>");
        var profiles = AlneNex.One.SheetLink.Profile.Profile.GetProfiles(folder);

        var loaded = profiles.Single(p => p.Name == "Walls").Load();
        Assert.Equal(saved.SelectedCategories, loaded.SelectedCategories);
        Assert.Equal(saved.SelectedParameters, loaded.SelectedParameters);
        Assert.Equal((1, folder, 2), (loaded.ExportFiles, loaded.ExportFolder, loaded.AlignmentMode));
        Assert.False(profile.IsLegacy);
        Assert.Equal(["Old", "OldV1"], profiles.Where(p => p.IsLegacy).Select(p => p.Name));
        Assert.All(profiles.Where(p => p.IsLegacy), p => Assert.Null(p.Load()));
        // The schedules tab saves no export choice, and loading its profile casts ExportFiles to int.
        Assert.Equal(0, AlneNex.One.SheetLink.Profile.Profile.Save(folder, "Schedules", new TemplateInfo()).Load().ExportFiles);
    }

    [Fact]
    public async Task Exported_schedules_are_uploaded_as_tables_to_morta_and_an_overwrite_replaces_the_rows()
    {
        using var server = new MortaStandInServer().Start();
        var picked = PickedSchedule();
        var parameters = new RevitParametersModel(new());
        parameters.SetParameters(ParameterCollector.For(doc, [picked]));
        parameters.AddSelectedParametersToHeader(parameters.GetSelectedSharedParamGuids());
        var factory = new SeriesTableFactory(ExportSeries.Build([picked], parameters.Header));
        var context = new UploadContext(new Login { Address = server.BaseAddress });
        Assert.True(await new ConnectToMortaViewModel(context.Login).ConnectAsync());

        var uploader = new MortaTableUploader(context, factory);
        await uploader.UploadMultipleToMorta();
        uploader.OverWriteExisting = true;
        await uploader.UploadMultipleToMorta();

        var table = Assert.Single(server.Tables);
        Assert.Equal("Wall Schedule", table.Name);
        Assert.Equal(["Mark", "Comments", "Area", "Type Comments"], table.Columns);
        Assert.Equal(["W1", "W2"], table.Rows.Select(r => r["Mark"]));
        Assert.Equal("12.5", table.Rows[0]["Area"]);
        Assert.All(uploader.Reports, r => Assert.Equal(ReportStates.Successful, r.ReportState));
    }

    [Fact]
    public async Task A_single_table_goes_into_the_chosen_morta_table_and_a_refused_upload_is_reported()
    {
        using var server = new MortaStandInServer().Start();
        // A table of the upload's own name, listed before the chosen one, is left as it is.
        var neighbour = server.AddTable("Wall Schedule", "Mark");
        neighbour.Rows.Add(new() { ["Mark"] = "X1" });
        var existing = server.AddTable("Walls", "Mark");
        var context = new UploadContext(new Login { Address = server.BaseAddress });
        var table = new AlneNex.One.Morta.Model.CustomTable.TableInfo { Name = "Wall Schedule", ParameterModels = [new() { Name = "Mark" }], Rows = [["W1"]] };
        var single = new SingleTableUploadViewModel(context, new OneTable(table));
        await single.LoadTablesAsync();
        single.SelectedTable = single.Tables.Single(t => t.Name == "Walls");

        await single.UploadAsync();

        Assert.Equal(["W1"], existing.Rows.Select(r => r["Mark"]));
        Assert.Equal(["X1"], neighbour.Rows.Select(r => r["Mark"]));
        Assert.Equal(ReportStates.Successful, Assert.Single(single.Reports).ReportState);

        var other = new SingleTableUploadViewModel(context, new OneTable(new() { Name = "Walls", ParameterModels = [new() { Name = "Height" }], Rows = [["3"]] }));
        await other.UploadAsync();
        Assert.Equal(ReportStates.Error, Assert.Single(other.Reports).ReportState);
        Assert.Single(existing.Rows);
        Assert.False(await new ConnectToMortaViewModel(new Login { Address = "http://127.0.0.1:9/" }).ConnectAsync());
    }

    private sealed class OneTable(AlneNex.One.Morta.Model.CustomTable.TableInfo table) : AlneNex.One.Morta.Interfaces.IDataFactory
    {
        public AlneNex.One.Morta.Model.CustomTable.TableInfo GetTable() => table;

        public List<AlneNex.One.Morta.Model.CustomTable.TableInfo> GetTables() => [table];

        public List<AlneNex.One.Morta.Model.CustomTable.TableColumn> GetParameterModels() => table.ParameterModels;
    }
}

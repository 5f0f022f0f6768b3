using System.Reflection;
using System.Runtime.CompilerServices;
using AlneNex.Loader;
using AlneNex.One.Commons.Core;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.TableGen.Core;
using AlneNex.One.TableGen.Models;
using AlneNex.One.TableGen.TableGen.Init;
using AlneNex.One.TableGen.TableGen.Models;
using AlneNex.One.TableGen.ViewModels;
using AlneNex.One.Tests.Start;
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.TGDatabaseLayer.StyleMapping;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ClosedXML.Excel;
using Xunit;
using HostApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.TableGen;

/// <summary>
/// The spreadsheet tool over a saved project (with a drafting view type and one text type) and a
/// workbook beside it: sheet "Prices" holds a bold, filled, thick-bordered header row "Item |
/// Price", two thin-bordered rows and a merged total row, and the workbook names B1:B3 "Amounts".
/// The dialogs' view models are taken without their windows; the main list runs its work through
/// the add-in's external event, as its buttons do.
/// </summary>
[Collection(RevitSession.Name)]
public class TableGenTests
{
    private readonly UIApplication app = new(new HostApplication());
    private readonly Document doc = new("Project1");
    private readonly string folder = Directory.CreateTempSubdirectory("AlneNexTableGen").FullName;
    private readonly string workbook;

    public TableGenTests()
    {
        doc.PathName = Path.Combine(folder, "Project1.rvt");
        app.OpenDocument(doc);
        RevitApplication.Initialize();
        TableGenInit.Start(app);
        SharedViewModel.TablesToAdd.Clear();
        doc.Add(new ViewFamilyType { Name = "Drafting View", ViewFamily = ViewFamily.Drafting });
        var textType = doc.Add(new TextNoteType { Name = "2.5mm Arial" });
        textType.AddParameter(new Parameter(BuiltInParameter.TEXT_FONT, StorageType.String, "Arial"));
        textType.AddParameter(new Parameter(BuiltInParameter.TEXT_SIZE, StorageType.Double, 0.0082));
        textType.AddParameter(new Parameter(BuiltInParameter.TEXT_STYLE_BOLD, StorageType.Integer, 0));
        workbook = Path.Combine(folder, "Prices.xlsx");
        WriteWorkbook("Prices", "12.50");
    }

    private void WriteWorkbook(string sheetName, string firstPrice)
    {
        using var book = new XLWorkbook();
        var sheet = book.AddWorksheet(sheetName);
        sheet.Cell(1, 1).Value = "Item";
        sheet.Cell(1, 2).Value = "Price";
        sheet.Range("A1:B1").Style.Font.SetBold().Fill.SetBackgroundColor(XLColor.FromArgb(255, 230, 153))
            .Border.SetOutsideBorder(XLBorderStyleValues.Thick);
        sheet.Cell(2, 1).Value = "Bolt";
        sheet.Cell(2, 2).Value = firstPrice;
        sheet.Cell(3, 1).Value = "Nut";
        sheet.Cell(3, 2).Value = "0.40";
        sheet.Range("A2:B3").Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin).Border.SetInsideBorder(XLBorderStyleValues.Thin);
        sheet.Cell(4, 1).Value = "Total 12.90";
        sheet.Range("A4:B4").Merge();
        sheet.Column(1).Width = 20;
        book.DefinedNames.Add("Amounts", sheet.Range("B1:B3"));
        book.SaveAs(workbook);
    }

    /// <summary>The add dialog's model as its window holds it, without the window.</summary>
    private static T Dialog<T>(List<SelectedExcel> existing) where T : AddBaseViewModel
    {
        var viewModel = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
        typeof(AddBaseViewModel).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, [typeof(List<SelectedExcel>)])!.Invoke(viewModel, [existing]);
        return viewModel;
    }

    private static void Edit(UpdateViewModel dialog, SelectedExcel table) =>
        typeof(UpdateViewModel).GetField("_selectedExcel", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(dialog, table);

    private static void ChooseWorkbook(AddBaseViewModel viewModel, string path) =>
        typeof(AddBaseViewModel).GetMethod("SetValues", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(viewModel, [path]);

    /// <summary>The add dialog's links for the sheet's used range, taken into the main list.</summary>
    private TableGenViewModel AddThroughDialog(TgViewType viewType, int copies = 1)
    {
        var main = new TableGenViewModel(doc);
        var dialog = Dialog<AddBulkViewModel>(main.Tables.ToList());
        ChooseWorkbook(dialog, workbook);
        dialog.SelectedViewType = dialog.ViewTypes.Single(t => t.Id == (int)viewType);
        dialog.NumberOfCopies = copies;
        dialog.AddCopies();
        main.TakeStagedTables();
        return main;
    }

    private List<T> InView<T>(Element view) where T : Element =>
        new FilteredElementCollector(doc).OwnedByView(view.Id).OfType<T>().ToList();

    [Fact]
    public void Bulk_add_numbers_the_copies_after_the_sheet_past_names_taken_by_links_and_views_and_allows_fifty()
    {
        var taken = new SelectedExcel { ViewName = "Prices 001", ImportTypeId = (int)TgViewType.DraftingView };
        doc.Add(new ViewDrafting { Name = "Prices 003" });
        var dialog = Dialog<AddBulkViewModel>([taken]);
        ChooseWorkbook(dialog, workbook);
        dialog.NumberOfCopies = 3;

        dialog.AddCopies();

        Assert.Equal(["Prices 002", "Prices 004", "Prices 005"], SharedViewModel.TablesToAdd.Select(t => t.ViewName));
        Assert.All(SharedViewModel.TablesToAdd, t => Assert.Equal((UpdateStates.ToAdd, "Prices", workbook), (t.UpdateState, t.XlWorkSheetName, t.FilePath)));
        dialog.NumberOfCopies = 50;
        Assert.False(dialog.HasErrors);
        dialog.NumberOfCopies = 51;
        Assert.Single(dialog.GetErrors(nameof(AddBulkViewModel.NumberOfCopies)));
    }

    [Fact]
    public void A_sheet_becomes_a_drafting_view_of_its_cell_texts_in_font_typed_text_notes_and_its_borders_as_weighted_lines()
    {
        var main = AddThroughDialog(TgViewType.DraftingView);

        main.Apply();

        var view = doc.AllElements.OfType<ViewDrafting>().Single(v => v.Name == "Prices 001");
        var texts = InView<TextNote>(view);
        Assert.Equal(["Item", "Price", "Bolt", "12.50", "Nut", "0.40", "Total 12.90"], texts.Select(t => t.Text));
        Assert.Equal("Calibri 11pt Bold", texts[0].TextNoteType.Name);
        Assert.Equal(1, texts[0].TextNoteType.get_Parameter(BuiltInParameter.TEXT_STYLE_BOLD).AsInteger());
        Assert.Equal("Calibri 11pt", texts[2].TextNoteType.Name);
        Assert.True(texts[1].Coord.X > texts[0].Coord.X && texts[2].Coord.Y < texts[0].Coord.Y);
        var lines = InView<DetailCurve>(view);
        Assert.Equal(6, lines.Count(l => l.LineStyle.Name == "Wide Lines"));
        Assert.Equal(10, lines.Count(l => l.LineStyle.Name == "Thin Lines"));
        var stored = DatabaseManager.LoadTables(doc).Single();
        Assert.Equal((view.Id.Value, UpdateStates.None), (stored.ViewId, stored.UpdateState));
        Assert.Empty(main.Reports);
    }

    [Fact]
    public void A_sheet_becomes_a_schedule_whose_header_cells_carry_the_texts_styles_and_merged_blocks()
    {
        var main = AddThroughDialog(TgViewType.Schedule);
        main.Tables.Single().ViewName = "Price list";
        main.Tables.Single().FormatOptions.BlackAndWhite = false;

        main.Apply();

        var schedule = doc.AllElements.OfType<ViewSchedule>().Single(v => v.Name == "Price list");
        var header = schedule.GetTableData().GetSectionData(SectionType.Header);
        Assert.Equal((4, 2), (header.NumberOfRows, header.NumberOfColumns));
        Assert.Equal(["Item", "Price", "Bolt", "12.50", "Nut", "0.40", "Total 12.90", ""],
            Enumerable.Range(0, 4).SelectMany(r => new[] { header.GetCellText(r, 0), header.GetCellText(r, 1) }));
        var title = header.GetTableCellStyle(0, 0);
        Assert.True(title.IsFontBold && title.GetCellStyleOverrideOptions().Bold);
        Assert.Equal((255, 230, 153), (title.BackgroundColor.Red, title.BackgroundColor.Green, title.BackgroundColor.Blue));
        Assert.Equal("Wide Lines", ((GraphicsStyle)doc.GetElement(title.BorderTopLineStyle)).Name);
        Assert.Equal("Thin Lines", ((GraphicsStyle)doc.GetElement(header.GetTableCellStyle(2, 1).BorderBottomLineStyle)).Name);
        Assert.Equal((3, 0, 3, 1), (header.GetMergedCell(3, 1).Top, header.GetMergedCell(3, 1).Left, header.GetMergedCell(3, 1).Bottom, header.GetMergedCell(3, 1).Right));
        Assert.True(header.GetColumnWidth(0) > header.GetColumnWidth(1));
    }

    [Fact]
    public void A_legend_is_made_as_a_copy_of_the_projects_legend_and_without_one_the_link_is_reported()
    {
        var main = AddThroughDialog(TgViewType.Legend);
        main.Apply();
        var report = Assert.IsType<ReportInfo>(Assert.Single(main.Reports));
        Assert.Equal((LangDictTG.LegendView, Internationalized.TableGenStrings.NoLegendToCopy), (report.ViewType, report.Message));
        Assert.StartsWith("A legend view", report.Message);
        Assert.Equal(UpdateStates.ToAdd, main.Tables.Single().UpdateState);

        doc.Add(new View(ViewType.Legend) { Name = "Legend 1" });
        main.Apply();

        var legend = doc.AllElements.OfType<View>().Single(v => v.ViewType == ViewType.Legend && v.Name == "Prices 001");
        Assert.Equal(7, InView<TextNote>(legend).Count);
        Assert.Empty(main.Reports);
    }

    [Fact]
    public void The_update_dialog_moves_a_link_to_a_named_range_as_a_black_and_white_schedule_and_apply_remakes_its_view()
    {
        var main = AddThroughDialog(TgViewType.DraftingView);
        main.Apply();
        var table = main.Tables.Single();
        var drafting = new ElementId(table.ViewId);
        var dialog = Dialog<UpdateViewModel>(main.Tables.Where(t => t != table).ToList());
        Edit(dialog, table);
        dialog.Init();
        Assert.Equal(("Prices", "Prices 001", (int)TgViewType.DraftingView), (dialog.Sheet.WorkSheet, dialog.ViewName, dialog.SelectedViewType.Id));
        dialog.NamedRange = dialog.Sheet.NamedRanges.Single(r => r.RangeName == "Amounts");
        dialog.SelectedViewType = dialog.ViewTypes.Single(t => t.Id == (int)TgViewType.Schedule);
        dialog.ViewName = "Amounts";
        dialog.BlackAndWhite = true;

        dialog.CopyChanges();
        Assert.Equal(UpdateStates.Modified, table.UpdateState);
        main.Apply();

        Assert.Null(doc.GetElement(drafting));
        var header = doc.AllElements.OfType<ViewSchedule>().Single(v => v.Name == "Amounts").GetTableData().GetSectionData(SectionType.Header);
        Assert.Equal(["Price", "12.50", "0.40"], Enumerable.Range(0, 3).Select(r => header.GetCellText(r, 0)));
        var background = header.GetTableCellStyle(0, 0).BackgroundColor;
        Assert.Equal((255, 255, 255), (background.Red, background.Green, background.Blue));
        Assert.Equal(("Prices!Amounts", UpdateStates.None), (table.XlNgdAddress, table.UpdateState));
    }

    [Fact]
    public void Duplicate_makes_a_second_view_under_the_next_free_name_and_delete_removes_the_view_and_its_link()
    {
        var main = AddThroughDialog(TgViewType.DraftingView);
        main.Apply();
        var original = main.Tables.Single();
        var originalView = new ElementId(original.ViewId);
        main.SelectedTables = [original];

        main.Duplicate();
        main.Apply();
        var copy = main.Tables.Single(t => t != original);
        Assert.Equal("Prices 001 001", copy.ViewName);
        Assert.Equal(7, InView<TextNote>(doc.GetElement(new ElementId(copy.ViewId))).Count);
        main.MarkToDelete([original]);
        Assert.Equal(UpdateStates.ToTrash, original.UpdateState);
        main.Apply();

        Assert.Null(doc.GetElement(originalView));
        Assert.Equal([copy], main.Tables);
        Assert.Equal([copy.Id], DatabaseManager.LoadTables(doc).Select(t => t.Id));
    }

    [Fact]
    public void Paths_switch_to_relative_to_the_saved_project_and_back_and_a_relative_link_still_reads_its_workbook()
    {
        var main = AddThroughDialog(TgViewType.DraftingView);

        Assert.True(main.ToggleRelativePaths(main.Tables));
        Assert.Equal("Prices.xlsx", main.Tables.Single().FilePath);
        main.Apply();
        Assert.Single(doc.AllElements.OfType<ViewDrafting>(), v => v.Name == "Prices 001");
        main.ToggleRelativePaths(main.Tables);
        Assert.Equal(workbook, main.Tables.Single().FilePath);
        doc.PathName = string.Empty;
        var unsaved = new TableGenViewModel(doc);
        Assert.False(unsaved.ToggleRelativePaths(unsaved.Tables));
    }

    [Fact]
    public void The_style_tabs_mapping_draws_thick_borders_with_a_line_style_it_makes_and_a_font_with_the_chosen_text_type()
    {
        var main = AddThroughDialog(TgViewType.DraftingView);
        main.StyleMapping.LineStyles.Single(l => l.Border == BorderLinestyles.Thick).RevitLineStyle = "Heavy Lines";
        main.StyleMapping.TextStyles.Add(new TextStyleMap { ExcelFont = "Calibri 11pt", RevitTextType = "2.5mm Arial" });

        main.Apply();

        var view = doc.AllElements.OfType<ViewDrafting>().Single();
        Assert.Equal(6, InView<DetailCurve>(view).Count(l => l.LineStyle.Name == "Heavy Lines"));
        Assert.Equal(["Calibri 11pt Bold", "Calibri 11pt Bold", "2.5mm Arial"], InView<TextNote>(view).Take(3).Select(t => t.TextNoteType.Name));
        var made = main.StyleReports.Cast<StyleCreationReport>().Select(r => (r.StyleType, r.StyleName)).ToList();
        Assert.Contains(("Line", "Heavy Lines"), made);
        Assert.Contains(("Text", "Calibri 11pt Bold"), made);
        Assert.DoesNotContain(("Text", "2.5mm Arial"), made);
        var stored = TableGenEvent.LoadStyleMapping(doc);
        Assert.Equal("Heavy Lines", stored.LineStyleFor(BorderLinestyles.Thick));
        Assert.Contains(stored.TextStyles, t => t.ExcelFont == "Calibri 11pt Bold");
    }

    [Fact]
    public void Auto_sync_redraws_the_texts_of_a_changed_workbook_and_keeps_the_lines()
    {
        var main = AddThroughDialog(TgViewType.DraftingView);
        main.Apply();
        var view = doc.AllElements.OfType<ViewDrafting>().Single();
        var lines = InView<DetailCurve>(view).Select(l => l.Id).ToList();
        WriteWorkbook("Prices", "13.75");

        var sync = TableGenEvent.ForAutoSync(doc);
        sync.Execute(app);

        Assert.Contains("13.75", InView<TextNote>(view).Select(t => t.Text));
        Assert.DoesNotContain("12.50", InView<TextNote>(view).Select(t => t.Text));
        Assert.Equal(lines, InView<DetailCurve>(view).Select(l => l.Id));
        Assert.Equal(File.GetLastWriteTimeUtc(workbook), DatabaseManager.LoadTables(doc).Single().LastSynced);
        Assert.Empty(sync.Reports);
    }

    [Fact]
    public void A_worksheet_missing_from_the_workbook_marks_the_update_dialogs_sheet_and_is_reported_by_auto_sync()
    {
        var main = AddThroughDialog(TgViewType.DraftingView);
        main.Apply();
        var table = main.Tables.Single();
        WriteWorkbook("Costs", "12.50");

        var dialog = Dialog<UpdateViewModel>([]);
        Edit(dialog, table);
        ChooseWorkbook(dialog, workbook);

        Assert.Null(dialog.Sheet);
        Assert.Equal([LangDictTG.SelectedWorksheetRegionNotFound], dialog.GetErrors(nameof(AddBaseViewModel.Sheet)).Cast<string>());
        Assert.False(dialog.CanGenerate);
        var sync = TableGenEvent.ForAutoSync(doc);
        sync.Execute(app);
        var report = Assert.IsType<ReportInfo>(Assert.Single(sync.Reports));
        Assert.Equal(("Prices", LangDictTG.SelectedWorksheetRegionNotFound), (report.WorkSheet, report.Message));
        Assert.Equal(["Item", "Price", "Bolt", "12.50", "Nut", "0.40", "Total 12.90"], InView<TextNote>(doc.GetElement(new ElementId(table.ViewId))).Select(t => t.Text));
    }
}

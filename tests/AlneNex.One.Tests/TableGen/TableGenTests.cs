using System.Reflection;
using System.Runtime.CompilerServices;
using AlneNex.Loader;
using AlneNex.One.Commons.Core;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.TableGen.Core;
using AlneNex.One.TableGen.Models;
using AlneNex.One.TableGen.TableGen.Init;
using AlneNex.One.TableGen.ViewModels;
using AlneNex.One.Tests.Start;
using AlneNex.One.TGDatabaseLayer;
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
    public void The_buttons_run_the_commands_through_their_loader_proxies_which_stop_at_the_refused_licence()
    {
        var controlled = new UIControlledApplication(app);
        controlled.ControlledApplication.LogFilename = Path.Combine(folder, "journal.0001.txt");
        new Main().OnStartup(controlled);
        foreach (var name in new[] { "AlneNex.One.TableGen.Core.CommandTableGen", "AlneNex.One.TableGen.Core.CommandAutoSync" })
        {
            var proxy = (IExternalCommand)Activator.CreateInstance(typeof(Main).Assembly.GetType(name, throwOnError: true)!)!;
            string message = null;

            var result = proxy.Execute(new ExternalCommandData(app), ref message, new ElementSet());

            Assert.Equal(Result.Cancelled, result);
            Assert.Contains("licence", message);
        }
    }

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
        Assert.Equal((view.Id.Value, UpdateStates.Updated), (stored.ViewId, stored.UpdateState));
        Assert.Empty(main.Reports);
    }

    [Fact]
    public void A_named_range_becomes_a_schedule_whose_header_cells_carry_the_texts_styles_and_merged_blocks()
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
        typeof(UpdateViewModel).GetField("_selectedExcel", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(dialog, table);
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

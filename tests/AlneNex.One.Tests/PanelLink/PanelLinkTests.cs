using AlneNex.Loader;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.PanelLink.Models;
using AlneNex.One.PanelLink.Services;
using AlneNex.One.PanelLink.ViewModels;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Syncfusion.XlsIO;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.PanelLink;

public class PanelLinkTests
{
    private readonly Document _document = new Document("Project1");
    private readonly string _path = Path.Combine(Directory.CreateTempSubdirectory("PanelLink").FullName, "panels.xlsx");

    public PanelLinkTests()
    {
        var lp1 = AddPanel("LP-1", 225.0);
        var lp2 = AddPanel("LP-2", 100.0);
        AddCircuit(lp1, "1", "Lighting");
        AddCircuit(lp1, "3", "Receptacles");
        AddCircuit(lp2, "1", "Pump");
    }

    [Fact]
    public void Two_panels_with_their_circuits_are_exported_to_a_workbook_and_read_back()
    {
        var viewModel = new PanelLinkViewModel(_document);

        viewModel.ExportTo(_path);

        Assert.Equal(new[] { "LP-1", "LP-2" }, viewModel.Panels.Select(panel => panel.Name));
        var sheets = PanelScheduleExporter.Read(_path);
        var header = sheets.Single(sheet => sheet.Type == ExcelType.Header);
        Assert.Equal(new[] { "LP-1 225", "LP-2 100" }, header.Rows.Select(row => $"{row[1]} {row[header.Columns.IndexOf("Mains")]}"));
        var body = sheets.Single(sheet => sheet.Type == ExcelType.Body);
        Assert.Equal(new[] { "LP-1 1 Lighting", "LP-1 3 Receptacles", "LP-2 1 Pump" },
            body.Rows.Select(row => $"{row[1]} {row[body.Columns.IndexOf("Circuit Number")]} {row[body.Columns.IndexOf("Load Name")]}"));
    }

    [Fact]
    public void A_changed_load_name_is_synced_back_and_a_changed_read_only_cell_is_left()
    {
        var viewModel = new PanelLinkViewModel(_document);
        viewModel.ExportTo(_path);
        EditBody("Pump", "Load Name", "Sump pump");
        EditBody("Sump pump", "Circuit Number", "7");

        var result = viewModel.SyncFrom(_path);

        Assert.Empty(viewModel.Errors);
        Assert.Equal(1, result.Changed);
        var pump = Circuits().Single(c => c.LookupParameter("Circuit Number").AsString() == "1" && c.BaseEquipment.Name == "LP-2");
        Assert.Equal("Sump pump", pump.LookupParameter("Load Name").AsString());
    }

    [Fact]
    public void A_workbook_with_an_unknown_panel_is_reported_and_its_rows_are_not_written()
    {
        var viewModel = new PanelLinkViewModel(_document);
        viewModel.ExportTo(_path);
        EditBody("Pump", "Load Name", "Sump pump");
        EditBody("Sump pump", "Panel", "LP-9");

        var result = viewModel.SyncFrom(_path);

        Assert.Equal(0, result.Changed);
        Assert.Equal(new[] { $"LP-9: {LangDictSL.ElementNotFound}" }, viewModel.Errors);
        Assert.Equal("Pump", Circuits().Single(c => c.BaseEquipment.Name == "LP-2").LookupParameter("Load Name").AsString());
    }

    [Fact]
    public void A_row_whose_hidden_id_was_changed_or_a_value_under_a_parameter_the_circuit_lacks_is_reported()
    {
        var viewModel = new PanelLinkViewModel(_document);
        var lighting = Circuits().First();
        lighting.AddParameter(new Parameter("Notes", StorageType.String, "n"));
        viewModel.ExportTo(_path);
        EditBody("Pump", "Notes", "new");
        EditBody("Receptacles", "Id", "x");

        var result = viewModel.SyncFrom(_path);

        Assert.Equal(0, result.Changed);
        Assert.Equal(2, result.Errors.Count);
        Assert.Contains(result.Errors, error => error.StartsWith("LP-1: ") && error.EndsWith(LangDictSL.HiddenCellModified));
        Assert.Contains(result.Errors, error => error.StartsWith("LP-2 [") && error.EndsWith($"Notes: {LangDictSL.PropertyNotFound}"));
    }

    private FamilyInstance AddPanel(string name, double mains)
    {
        var panel = _document.Add(new FamilyInstance { Name = name, Category = Category.GetCategory(_document, BuiltInCategory.OST_ElectricalEquipment) });
        panel.AddParameter(new Parameter("Mains", StorageType.Double, mains));
        PanelScheduleView.CreateInstanceView(_document, panel.Id);
        return panel;
    }

    private void AddCircuit(FamilyInstance panel, string number, string loadName)
    {
        var circuit = _document.Add(new ElectricalSystem { BaseEquipment = panel, Name = number });
        circuit.AddParameter(new Parameter("Circuit Number", StorageType.String, number) { IsReadOnly = true });
        circuit.AddParameter(new Parameter("Load Name", StorageType.String, loadName));
    }

    private List<ElectricalSystem> Circuits() =>
        new FilteredElementCollector(_document).OfClass(typeof(ElectricalSystem)).Cast<ElectricalSystem>().ToList();

    /// <summary>Changes, as a user in Excel would, the cell of the given column in the Body row that shows the given load name.</summary>
    private void EditBody(string loadName, string column, string text)
    {
        using var engine = new ExcelEngine();
        var workbook = engine.Excel.Workbooks.Open(_path);
        var sheet = workbook.Worksheets["Body"];
        var columns = Enumerable.Range(1, sheet.UsedRange.LastColumn);
        var loadColumn = columns.First(c => sheet.Range[1, c].Text == "Load Name");
        var row = Enumerable.Range(2, sheet.UsedRange.LastRow - 1).First(r => sheet.Range[r, loadColumn].Text == loadName);
        sheet.Range[row, columns.First(c => sheet.Range[1, c].Text == column)].Text = text;
        workbook.SaveAs(_path);
    }
}

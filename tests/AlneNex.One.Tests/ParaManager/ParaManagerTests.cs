using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using AlneNex.Loader;
using AlneNex.One.LanDict;
using AlneNex.One.ParaManager;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.ViewModels;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ClosedXML.Excel;
using Support;
using Xunit;

namespace AlneNex.One.Tests.ParaManager;

[Collection(RevitSession.Name)]
public class ParaManagerTests
{
    private readonly UIApplication uiApp = new(new Autodesk.Revit.ApplicationServices.Application());

    private Document Open(Document doc)
    {
        var uiDoc = uiApp.OpenDocument(doc);
        GlobalProperties.IsFamilyDocument = doc.IsFamilyDocument;
        _ = new SessionState(uiDoc);
        return doc;
    }

    private Document Chair()
    {
        var doc = new Document("Chair", isFamilyDocument: true);
        uiApp.OpenDocument(doc);
        GlobalProperties.IsFamilyDocument = true;
        doc.FamilyManager.NewType("Type 1");
        return doc;
    }

    private static ParameterInfo NewRow(string name, bool instance, params BuiltInCategory[] categories)
    {
        var row = new ParameterInfo { Name = name, Instance = instance };
        row.CheckForCategoriesChanges(row.Categories.Where(c => categories.Contains(c.BuiltInCategory)).ToList());
        row.State = UpdateStates.ToCreate;
        return row;
    }

    private static void Apply(params ParameterInfo[] rows)
    {
        CreateParameterEventHandler.Instance.ParametersToCreate = rows.ToList();
        CreateParameterEventHandler.HandlerEvent.Raise();
    }

    [Fact]
    public void Apply_creates_a_parameter_bound_to_its_categories()
    {
        var doc = Open(new Document("Project1"));
        var row = NewRow("Fire Rating Class", true, BuiltInCategory.OST_Walls, BuiltInCategory.OST_Doors);

        Apply(row);

        var binding = (ElementBinding)doc.ParameterBindings.get_Item(row.Definition);
        Assert.IsType<InstanceBinding>(binding);
        Assert.Equal(new[] { "Doors", "Walls" }, binding.Categories.Cast<Category>().Select(c => c.Name).OrderBy(n => n));
        Assert.Equal(UpdateStates.Existing, row.State);
        Assert.Contains(ParameterFilters.GetParameters(doc), p => p.Name == "Fire Rating Class" && p.AssignedCategories == "Doors, Walls");
    }

    [Fact]
    public void Apply_renames_a_family_parameter_given_a_prefix()
    {
        var doc = Chair();
        var width = doc.FamilyManager.AddParameter("Width", GroupTypeId.Geometry, SpecTypeId.Length, false);
        var row = new ParameterInfo(width.Definition) { KeyOfDefinition = width.Id.Value };

        row.Name = "A_" + row.Name;
        Assert.Equal(UpdateStates.Modified, row.State);
        Apply(row);

        Assert.Equal("A_Width", width.Definition.Name);
        Assert.Null(doc.FamilyManager.get_Parameter("Width"));
        Assert.Equal(UpdateStates.Existing, row.State);
    }

    [Fact]
    public void Deleting_removes_a_family_parameter_that_is_neither_shared_nor_new_and_refuses_a_built_in_one()
    {
        var doc = Chair();
        var width = doc.FamilyManager.AddParameter("Width", GroupTypeId.Geometry, SpecTypeId.Length, false);
        var row = new ParameterInfo(width.Definition) { KeyOfDefinition = width.Id.Value, State = UpdateStates.ToDelete };
        var builtIn = new ParameterInfo { Name = "Mark", KeyOfDefinition = -1001, State = UpdateStates.ToDelete };

        // The built-in row's refusal goes to the report window, which is WPF: here the run stops there.
        var stop = Record.Exception(() => Apply(row, builtIn));

        Assert.IsType<FileNotFoundException>(stop);
        Assert.Empty(doc.FamilyManager.Parameters.Cast<FamilyParameter>());
        Assert.Equal(UpdateStates.ToDelete, row.State);
        Assert.Equal(UpdateStates.Existing, builtIn.State);
    }

    [Fact]
    public void Parameters_exported_to_a_workbook_come_back_with_the_workbook_changes()
    {
        var doc = Open(new Document("Project1"));
        var path = Path.Combine(Path.GetTempPath(), "pm-" + System.Guid.NewGuid() + ".xlsx");
        var exporter = new MacroExcelExporter(doc, SessionState.LoggerInstance);
        var rows = new[] { NewRow("Rating", true, BuiltInCategory.OST_Walls), NewRow("Cost Code", false, BuiltInCategory.OST_Doors) };
        rows[1].Description = "old";

        exporter.ExportToExcel(rows.ToList(), path, false, false);
        using (var workbook = new XLWorkbook(path))
        {
            var sheet = workbook.Worksheet(1);
            var description = sheet.Row(1).CellsUsed().First(c => c.GetString() == "Description").Address.ColumnNumber;
            sheet.Cell(3, description).Value = "new text";
            workbook.Save();
        }
        var read = exporter.ImportPrametersFromExcel(path);

        Assert.Equal(new[] { "Rating", "Cost Code" }, read.Select(p => p.Name));
        Assert.Equal("new text", read[1].Description);
        Assert.True(read[0].IsInstance);
        Assert.False(read[1].IsInstance);
        Assert.Equal("Walls", read[0].AssignedCategories);
        Assert.All(read, p => Assert.Equal(UpdateStates.ToCreate, p.State));
    }

    [Fact]
    public void Parameters_written_to_the_shared_parameter_file_are_read_back()
    {
        var doc = Open(new Document("Project1"));
        var file = Path.Combine(Path.GetTempPath(), "pm-" + System.Guid.NewGuid() + ".txt");
        File.WriteAllText(file, string.Empty);
        doc.Application.SharedParametersFilename = file;
        var rows = new[] { NewRow("Rating", true), NewRow("Area Code", false) };
        rows[1].SelectedDiscipline = rows[1].Disciplines.First(d => d.Value == nameof(Disciplines.Common));
        rows[1].SelectedDataType = rows[1].DataTypes.First(t => t.Key == SpecTypeId.Area);

        new FamilyParamExcelExporter(doc, SessionState.LoggerInstance).ExportToShareFile(rows.ToList());
        doc.Application.SharedParametersFilename = file;
        var cancelled = false;
        var read = new FamilyParamExcelExporter(doc, SessionState.LoggerInstance).ImportFromSharedFile(ref cancelled);

        Assert.False(cancelled);
        Assert.Contains("PARAM", File.ReadAllText(file));
        Assert.Equal(new[] { "Area Code", "Rating" }, read.Select(p => p.Name).OrderBy(n => n));
        Assert.Equal(SpecTypeId.Area, read.Single(p => p.Name == "Area Code").SelectedDataType.Key);
        Assert.All(read, p => Assert.True(p.IsSharedParameter && System.Guid.TryParse(p.Guid, out _)));
    }

    [Fact]
    public void A_new_family_parameter_whose_name_the_family_has_is_refused()
    {
        var doc = Chair();
        doc.FamilyManager.AddParameter("Width", GroupTypeId.Geometry, SpecTypeId.Length, false);
        var row = NewRow("Width", false);

        // The refusal goes to the report window, which is WPF: here the run stops there.
        var stop = Record.Exception(() => Apply(row));

        Assert.IsType<FileNotFoundException>(stop);
        Assert.Single(doc.FamilyManager.Parameters.Cast<FamilyParameter>(), p => p.Definition.Name == "Width");
        Assert.Equal(UpdateStates.ToCreate, row.State);
    }

    [Fact]
    public void A_row_added_with_the_new_parameter_button_and_named_is_created_in_the_family_on_apply()
    {
        var doc = Chair();
        // The family window's model is made by the window (WPF): built here without it.
        var model = (FamilyParameterModel)RuntimeHelpers.GetUninitializedObject(typeof(FamilyParameterModel));
        model.Parameters = [];
        model.CancelDatagridCellEdit = () => { }; // the window's hook ends the grid's cell edit (WPF)

        var row = model.AddParameter(); // the new-parameter button (FamilyWindow.btnNewParameter_Click)
        row.ParameterModifiedName = "Rating"; // typed into the name column
        row.SelectedDataType = row.DataTypes.First(t => t.Key == SpecTypeId.String.Text); // picked in the type column
        // Apply on the parameters tab (FamilyWindow.btnApply_Click) sends the rows that are not Existing.
        var parameters = model.ParameterDataModelBase.Where(pm => pm.UpdateState != UpdateStates.Existing).ToList();
        parameters.ForEach(parameter => parameter.OldName = parameter.Name);
        Apply([.. parameters]); // a report would open the report window (WPF) and stop the run here

        Assert.NotNull(doc.FamilyManager.get_Parameter("Rating"));
        Assert.Equal(UpdateStates.Existing, row.State);
    }

    [Fact]
    public void A_row_added_with_the_new_parameter_button_named_and_given_a_category_is_created_in_the_project_on_apply()
    {
        var doc = Open(new Document("Project1"));
        // The model window's model is made by the window (WPF): built here without it.
        var model = (ModelParameterModel)RuntimeHelpers.GetUninitializedObject(typeof(ModelParameterModel));
        model.Parameters = [];
        model.CancelDatagridCellEdit = () => { }; // the window's hook ends the grid's cell edit (WPF)

        var row = model.AddParameter(); // the new-parameter button (ModelWindow.btnNewParameter_Click)
        row.ParameterModifiedName = "Rating"; // typed into the name column
        row.SelectedDataType = row.DataTypes.First(t => t.Key == SpecTypeId.String.Text); // picked in the type column
        row.CheckForCategoriesChanges(row.Categories.Where(c => c.BuiltInCategory == BuiltInCategory.OST_Walls).ToList()); // ticked in the categories column
        // Apply (ModelWindow.btnApply_Click) sends every row.
        Apply([.. model.Parameters]); // a report would open the report window (WPF) and stop the run here

        Assert.Contains(ParameterFilters.GetParameters(doc), p => p.Name == "Rating" && p.AssignedCategories == "Walls");
        Assert.Equal(UpdateStates.Existing, row.State);
    }

    [Fact]
    public void A_choice_copied_to_three_selected_rows_sets_all_three()
    {
        Open(new Document("Project1"));
        // The model's constructor takes its window (WPF); copying reads nothing else of it.
        var model = (ModelParameterModel)RuntimeHelpers.GetUninitializedObject(typeof(ModelParameterModel));
        var rows = new[] { NewRow("A", true), NewRow("B", true), NewRow("C", false) }.ToList();
        var group = rows[0].Groups.Last();
        var area = rows[0].DataTypes.First(t => t.Key == SpecTypeId.Area);

        // The names the grids' combo boxes bind their SelectedValue to (ModelWindow.xaml, FamilyWindow.xaml).
        model.ChangeBindingByProperty(rows, "SelectedDataType", area);
        model.ChangeBindingByProperty(rows, "SelectedGroup", group);

        Assert.All(rows, r => Assert.Same(area, r.SelectedDataType));
        Assert.All(rows, r => Assert.Same(group, r.SelectedGroup));
    }

    [Fact]
    public void The_summary_counts_new_and_duplicated_rows_as_created_and_modified_rows_also_as_existing()
    {
        Open(new Document("Project1"));
        // The model's constructor takes its window (WPF); the summary reads nothing else of it.
        var model = (ModelParameterModel)RuntimeHelpers.GetUninitializedObject(typeof(ModelParameterModel));
        model.Parameters = new([NewRow("Rating", true), NewRow("Cost Code", true), NewRow("Width", false), NewRow("Depth", false), NewRow("Mark", true)]);
        model.Parameters[1].State = UpdateStates.ToDuplicate;
        model.Parameters[2].State = UpdateStates.Modified;
        model.Parameters[3].State = UpdateStates.Existing;
        model.Parameters[4].State = UpdateStates.Existing;

        model.UpdateStatus(); // what the model window runs after each edit (ModelWindow.InitializeScreen)

        Assert.Equal($"{LanDictLang.Database.Total} 5 | {LanDictLang.ParameterWindow.Created} 2 | {LanDictLang.ParameterWindow.Modified} 1 | {LanDictLang.ParameterWindow.Existing} 3 ", model.TotalStatus);
    }

    [Fact]
    public void A_new_group_shows_in_the_groups_dialog_list()
    {
        var model = (GroupsSettingViewModel)RuntimeHelpers.GetUninitializedObject(typeof(GroupsSettingViewModel));
        model.SharedGroups = [new DefinitionGroupInfo { Name = "Walls" }];
        var changed = new System.Collections.Generic.List<string>();
        model.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        model.GroupName = "Doors";
        model.CreateGroupCommand.Execute(null);

        Assert.Contains(nameof(model.Abbreviations), changed);
        Assert.Equal(new[] { "Doors", "Walls" }, model.Abbreviations.Select(g => g.Name));
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void Tick_all_in_the_family_parameters_panel_then_the_transfer_writes_the_parameters_to_the_ticked_families(bool madeWithAdd, bool modify)
    {
        var doc = Open(new Document("Project1"));
        var families = new[] { "Chair", "Desk", "Lamp" }.Select(name => doc.Add(new Family { Name = name })).ToList();
        var rows = new[] { NewRow("Rating", false), NewRow("Cost Code", true) };
        foreach (var row in rows) row.IsSharedParameter = true;
        // The panel's model is made by its window (WPF) and filters through WPF views: built here without them.
        var panel = (TransferParameterModel)RuntimeHelpers.GetUninitializedObject(typeof(TransferParameterModel));
        panel.Parameters = new(madeWithAdd ? [] : rows);
        if (madeWithAdd)
        {
            panel.CancelDatagridCellEdit = () => { }; // the window's hook ends the grid's cell edit (WPF)
            foreach (var row in rows) panel.AddCommand.Execute(null); // the panel's Add button
            foreach (var (made, row) in panel.Parameters.Zip(rows)) (made.Name, made.Value, made.Instance) = (row.Name, "A1", row.Instance);
        }
        panel.FamiliesByInstance = new(ParameterFilters.GetFamiliesByParameters(doc, []));
        panel.ModelParameterModel = (ModelParameterModel)RuntimeHelpers.GetUninitializedObject(typeof(ModelParameterModel));
        panel.AssignSharedParameter(false); // the model window's family parameters tab

        panel.Commands["SetAllParametersStatus"].Execute(true); // the header tick
        panel.FamiliesByInstance.Where(f => f.Name != "Lamp").ToList().ForEach(f => f.IsChecked = true);
        // Revit runs a raised event later; the stand-in runs it at once unless no session is set. So Apply or Modify
        // queues it here, the window's progress and finish handlers (WPF) are taken off, then the event runs.
        ExternalEvent.Application = null;
        if (modify) panel.ModifyCommand.Execute(null); // the panel's Modify button (FamilyParameters.xaml)
        else panel.RaiseExternalEvent(); // Apply on that tab
        panel.RemoveEvent();
        ExternalEvent.Application = uiApp;
        // The reports go to the report window, which is WPF: here the run stops there.
        var stop = Record.Exception(() => TransformParameterHandler.HandlerEvent.Raise());

        var written = families.Select(f => doc.EditFamily(f).FamilyManager.GetParameters().Select(p => p.Definition.Name).OrderBy(n => n).ToArray());
        Assert.Equal(new[] { ["Cost Code", "Rating"], ["Cost Code", "Rating"], new string[0] }, written);
        Assert.IsType<FileNotFoundException>(stop);
    }
}

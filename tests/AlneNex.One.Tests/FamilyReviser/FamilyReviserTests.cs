using AlneNex.Loader;
using AlneNex.One.FamilyReviser.Enums;
using AlneNex.One.FamilyReviser.FamilyReviser.Enums;
using AlneNex.One.Tests.Start;
using AlneNex.One.FamilyReviser.Handlers;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.ViewModels;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Support;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using Xunit;

namespace AlneNex.One.Tests.FamilyReviser;

[Collection(RevitSession.Name)]
public class FamilyReviserTests
{
    [Fact]
    public void Export_saves_families_to_the_repository_with_a_backup_and_import_loads_them_back()
    {
        var model = new FamilyReviserModel();
        var folder = FamilyReviserModel.TempFolder();
        File.WriteAllText(Path.Combine(folder, "Door.rfa"), "old");
        var tree = new ExportTabHelper(model.UiDoc).GetListFamilyTypeInfo(model.UiDoc, true);
        var doorNode = tree.SelectMany(c => c.Children).Single(f => f.Name == "Door");
        doorNode.SelectedRepository = new RepositoryInfo(true, "Repo", folder);
        var finished = 0;
        ExportEventHandler.Instance.ProgressFinished += () => finished++;
        ExportEventHandler.Instance.IsCancelled = false;
        ExportEventHandler.Instance.Items = new List<TreeViewInfo> { doorNode };
        ExportEventHandler.Instance.RepositorySettings = new RepositorySettings();

        ExportEventHandler.ExternalEvent.Raise();

        Assert.Equal(1, finished);
        Assert.Equal("Door", File.ReadAllText(Path.Combine(folder, "Door.rfa")));
        Assert.Equal("old", File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "zBackup"), "Door_*.rfa").Single()));

        var target = new Document("Project2");
        model.UiApp.OpenDocument(target);
        var repository = new RepositoryInfo(true, "Repo", folder);
        var files = new RepositorySettings { RepoList = { repository } }.RepoList
            .SelectMany(r => Directory.GetFiles(r.Location, "*.rfa")).Select(f => new ImportFileInfo(f, repository)).ToList();
        ImportEventHandler.Instance.IsCancelled = false;
        ImportEventHandler.Instance.ImporterF(files);
        ImportEventHandler.ExternalEvent.Raise();

        Assert.Contains(target.AllElements.OfType<Family>(), f => f.Name == "Door");
    }

    [Fact]
    public void Export_to_a_folder_that_cannot_be_written_skips_that_family_and_still_finishes()
    {
        var model = new FamilyReviserModel();
        var folder = FamilyReviserModel.TempFolder();
        var blocked = Path.Combine(folder, "blocked");
        File.WriteAllText(blocked, "a file where the repository folder should be");
        var tree = new ExportTabHelper(model.UiDoc).GetListFamilyTypeInfo(model.UiDoc, true);
        var families = tree.SelectMany(c => c.Children).ToList();
        families.Single(f => f.Name == "Door").SelectedRepository = new RepositoryInfo(true, "Blocked", blocked);
        families.Single(f => f.Name == "Window").SelectedRepository = new RepositoryInfo(true, "Repo", folder);
        var finished = 0;
        ExportEventHandler.Instance.ProgressFinished += () => finished++;
        ExportEventHandler.Instance.IsCancelled = false;
        ExportEventHandler.Instance.Items = families;
        ExportEventHandler.Instance.RepositorySettings = new RepositorySettings();

        ExportEventHandler.ExternalEvent.Raise();

        Assert.Equal(1, finished);
        Assert.True(File.Exists(Path.Combine(folder, "Window.rfa")));
        Assert.Equal("a file where the repository folder should be", File.ReadAllText(blocked));
    }

    [Fact]
    public void Only_the_families_ticked_in_the_export_grid_are_exported_to_the_repository_folder()
    {
        var model = new FamilyReviserModel();
        var folder = FamilyReviserModel.TempFolder();
        var exportTab = new ExportViewModel();
        SetField(exportTab, "exportHelper", new ExportTabHelper(model.UiDoc));
        SetField(exportTab, "repositoryHelper", new RepositoryWindowHelper());
        SetField(exportTab, "_repositories", new List<RepositoryInfo>());
        var rows = new ExportTabHelper(model.UiDoc).GetListFamilyTypeInfo(model.UiDoc, true).SelectMany(c => c.Children).ToList();
        rows.ForEach(r => (r.ToExport, r.SelectedRepository) = (true, new RepositoryInfo(true, "Repo", folder)));
        exportTab.DataGridSource = rows;
        exportTab.SelectedItems = rows.Where(r => r.Name == "Window").ToList();

        exportTab.OnExportSelectionChanged(false);

        Assert.True(exportTab.ExportTicked(rows));
        Assert.Equal(new[] { "Door.rfa" }, Directory.GetFiles(folder).Select(Path.GetFileName));
    }

    [Fact]
    public void A_row_whose_repository_is_gone_from_the_settings_is_exported_to_its_default_folder()
    {
        var model = new FamilyReviserModel();
        var defaultFolder = FamilyReviserModel.TempFolder();
        var exportTab = new ExportViewModel();
        SetField(exportTab, "exportHelper", new ExportTabHelper(model.UiDoc));
        SetField(exportTab, "repositoryHelper", new RepositoryWindowHelper());
        var rows = new ExportTabHelper(model.UiDoc).GetListFamilyTypeInfo(model.UiDoc, true).SelectMany(c => c.Children).Where(r => r.Name == "Door").ToList();
        var removed = new RepositoryInfo(true, "Removed", FamilyReviserModel.TempFolder());
        rows.ForEach(r => (r.ToExport, r.Repositories, r.SelectedRepository) = (true, new() { new RepositoryInfo(true, "Default", defaultFolder), removed }, removed));
        exportTab.DataGridSource = rows;

        // The settings here list no repository, as after the row's one was removed in the preferences.
        ExportViewModel.IsRepositoryChanged = true;
        exportTab.RefreshTab();

        Assert.True(exportTab.ExportTicked(rows));
        Assert.Equal(new[] { "Door.rfa" }, Directory.GetFiles(defaultFolder).Select(Path.GetFileName));
    }

    private static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, value);

    [Fact]
    public void Rename_by_find_and_replace_is_written_to_the_model_and_undo_restores_the_names()
    {
        var model = new FamilyReviserModel();
        var full = new FamilyTypeManager(model.UiDoc, false).GetAllFamilyTypes();
        FamilyReviserData.OriginalFamilyTypes = full;
        var current = FamilyTypeInfo.CloneAndClearCache(full);
        var undoSnapshot = FamilyTypeInfo.CloneAndClearCache(current);
        var door = current.First(r => r.FamilyInfo.Name == "Door");

        door.ChangeFamilyName("Door", "Gate", NameModificationWays.Replace, full, full, current);

        Assert.All(current.Where(r => r.FamilyInfo.ElementId == model.Door.Id.Value), r => Assert.Equal("Gate", r.FamilyInfo.Name));
        Assert.Equal(UpdateStates.Modified, door.FamilyChangeInfo.UpdateState);
        Assert.Contains(undoSnapshot, r => r.FamilyInfo.Name == "Door" && !r.IsPropertyChanged);

        var completed = new List<bool>();
        EditEventHandler.Instance.ProcessCompleted += completed.Add;
        EditEventHandler.Instance.IsCancelled = false;
        EditEventHandler.Instance.UpdatedItems = FamilyTypeInfo.MapIndexToType(current);
        EditEventHandler.ExternalEvent.Raise();

        Assert.Equal(new[] { true }, completed);
        Assert.Equal("Gate", model.Door.Name);

        door.ChangeFamilyName("Gate", "Door", NameModificationWays.Replace, full, full, current);
        Assert.Equal(UpdateStates.None, door.FamilyChangeInfo.UpdateState);
    }

    [Fact]
    public void Rows_exported_to_a_workbook_and_renamed_there_come_back_through_the_import_as_changed_names()
    {
        var model = new FamilyReviserModel();
        var full = new FamilyTypeManager(model.UiDoc, false).GetAllFamilyTypes();
        var rows = FamilyTypeInfo.CloneAndClearCache(full);
        var path = Path.Combine(FamilyReviserModel.TempFolder(), "families.xlsx");
        FamilyTypeReports.Write(path, rows, false);
        using (var engine = new Syncfusion.XlsIO.ExcelEngine())
        {
            var workbook = engine.Excel.Workbooks.Open(path);
            var sheet = workbook.Worksheets[0];
            var line = Enumerable.Range(2, rows.Count).Single(l => sheet.Range[l, 1].Text == model.Door900.Id.Value.ToString());
            sheet.Range[line, 4].Text = "910";
            workbook.Save();
            workbook.Close();
        }

        FamilyTypeReports.Read(path, rows, full, full, rows);

        var door = rows.Single(r => r.ElementID == model.Door900.Id.Value);
        Assert.Equal(("910", true), (door.TypeName, door.IsPropertyChanged));
        Assert.All(rows.Where(r => r != door), r => Assert.False(r.IsPropertyChanged));
    }

    [Fact]
    public void A_rename_to_an_existing_family_name_is_refused_and_not_written()
    {
        var model = new FamilyReviserModel();
        var full = new FamilyTypeManager(model.UiDoc, false).GetAllFamilyTypes();
        var current = FamilyTypeInfo.CloneAndClearCache(full);
        var door = current.First(r => r.FamilyInfo.Name == "Door");

        door.ChangeFamilyName("Door", "WINDOW", NameModificationWays.Replace, full, full, current);

        Assert.Equal(UpdateStates.Error, door.FamilyChangeInfo.UpdateState);
        Assert.Equal(ErrorReasons.DuplicateFamilyName, door.FamilyChangeInfo.ErrorReason);
        Assert.Equal("Door", door.FamilyInfo.Name);
        Assert.False(door.IsPropertyChanged);
    }

    [Fact]
    public void A_rename_to_the_name_another_family_was_just_given_is_refused()
    {
        var model = new FamilyReviserModel();
        var full = new FamilyTypeManager(model.UiDoc, false).GetAllFamilyTypes();
        var current = FamilyTypeInfo.CloneAndClearCache(full);
        var door = current.First(r => r.FamilyInfo.Name == "Door");
        var window = current.First(r => r.FamilyInfo.Name == "Window");
        door.ChangeFamilyName("Door", "Gate", NameModificationWays.Replace, full, full, current);

        window.ChangeFamilyName("Window", "Gate", NameModificationWays.Replace, full, full, current);

        Assert.Equal((UpdateStates.Error, ErrorReasons.DuplicateFamilyName), (window.FamilyChangeInfo.UpdateState, window.FamilyChangeInfo.ErrorReason));
        Assert.Equal("Window", window.FamilyInfo.Name);
    }

    [Fact]
    public void Replace_ignoring_case_takes_brackets_in_the_find_text_as_plain_text()
    {
        var model = new FamilyReviserModel();
        model.Doc.Add(new FamilySymbol { Name = "W2 (Fire)", Family = model.Window });
        var full = new FamilyTypeManager(model.UiDoc, false).GetAllFamilyTypes();
        var current = FamilyTypeInfo.CloneAndClearCache(full);
        var row = current.Single(r => r.TypeName == "W2 (Fire)");

        row.ChangeTypeName("(fire)", "(EI30)", NameModificationWays.ForceReplace, full, full, current);

        Assert.Equal(("W2 (EI30)", UpdateStates.Modified), (row.TypeName, row.TypeChangeInfo.UpdateState));
    }

    [Fact]
    public void The_import_tab_searches_take_brackets_as_plain_text()
    {
        var folder = Path.Combine(FamilyReviserModel.TempFolder(), "Doors (old)");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "Door (Fire).rfa"), "");
        var repository = new RepositorySettings { RepoList = { new RepositoryInfo(true, "Doors (old)", folder) } }.GetRepositoryByDepth().Single();
        var importTab = (ImportViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ImportViewModel));
        var file = importTab.GetFamily(repository).Single();
        // The filters the tab hands to the repository tree's and the file grid's views.
        Predicate<object> Filter(string name) => (Predicate<object>)Delegate.CreateDelegate(typeof(Predicate<object>), importTab,
            typeof(ImportViewModel).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)!);

        importTab.TextSearchRepo = "Doors (";
        importTab.TextSearch = "Door (";

        Assert.True(Filter("CheckMyRepoItem")(repository));
        Assert.True(Filter("CheckImportItem")(file));
    }

    [Fact]
    public void A_name_typed_in_the_edit_grid_is_marked_changed_and_written_by_apply()
    {
        var model = new FamilyReviserModel();
        var full = new FamilyTypeManager(model.UiDoc, false).GetAllFamilyTypes();
        FamilyReviserData.OriginalFamilyTypes = full;
        var editTab = new EditWindowViewModel { FullListOfFamilyTypeInfo = full, FamilyInfoList = FamilyTypeInfo.CloneAndClearCache(full) };
        var row = editTab.FamilyInfoList.Single(r => r.ElementID == model.Door900.Id.Value);

        Assert.True(editTab.RenameInCell(row, 0, "WINDOW"));
        Assert.True(editTab.RenameInCell(row, 1, "910"));

        Assert.Equal(("Door", "910", true), (row.FamilyInfo.Name, row.TypeName, row.IsPropertyChanged));
        EditEventHandler.Instance.IsCancelled = false;
        EditEventHandler.Instance.UpdatedItems = FamilyTypeInfo.MapIndexToType(editTab.FamilyInfoList);
        EditEventHandler.ExternalEvent.Raise();
        Assert.Equal(("Door", "910"), (model.Door.Name, model.Door900.Name));
    }

    [Fact]
    public void A_workset_rule_set_up_in_the_tab_moves_the_matching_families_to_the_chosen_workset()
    {
        var model = new FamilyReviserModel();
        model.Doc.IsWorkshared = true;
        var walls = Workset.Create(model.Doc, "Walls");
        var doorsWorkset = Workset.Create(model.Doc, "Doors");
        foreach (var instance in model.Doc.AllElements.OfType<FamilyInstance>())
            instance.AddParameter(new Parameter(BuiltInParameter.ELEM_PARTITION_PARAM, StorageType.Integer, walls.Id.IntegerValue));
        foreach (var type in model.Doc.AllElements.OfType<FamilySymbol>().Where(t => t.Name is "900" or "W1"))
            type.AddParameter(new Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS, StorageType.String, "Fire"));
        var reader = new RevitDataReader(model.Doc);
        WorksetStore.Initialize(reader.GetWorksets(false));
        var rows = new FamilyTypeManager(model.UiDoc, false).GetAllFamilyTypes();
        var worksetTab = WorksetTab(reader, rows);
        var rule = new Rule(true) { IsChecked = true, FirstParameterEvaluation = "Contains", FirstParameterValue = "Fir" };
        rule.FirstParameter = reader.GetCommonParameters().Single(p => p.BuiltInParameter == BuiltInParameter.ALL_MODEL_TYPE_COMMENTS);
        rule.SelectedCategories.Add(model.Door.FamilyCategory.Name);
        worksetTab.RuleItemsSource.Add(rule);

        var shown = rows.Where(worksetTab.WorksetsTextFilter).ToList();
        shown.ForEach(r => r.Workset = r.Worksets.First(w => w.Id == doorsWorkset.Id.IntegerValue));
        WorkSetEventHandler.Instance.IsCancelled = false;
        WorkSetEventHandler.Instance.FamilyTypes = rows.Where(r => r.OriginalWorkset.Id != r.Workset.Id).ToList();
        WorkSetEventHandler.ExternalEvent.Raise();

        Assert.Equal(new[] { "900" }, shown.Select(r => r.TypeName));
        int WorksetOf(string typeName) => model.Doc.AllElements.OfType<FamilyInstance>().Single(i => i.Name == typeName)
            .get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM).AsInteger();
        Assert.Equal((doorsWorkset.Id.IntegerValue, walls.Id.IntegerValue), (WorksetOf("900"), WorksetOf("W1")));
    }

    /// <summary>The workset tab's view model as its window holds it, without the window and its wait dialog.</summary>
    private static WorkSetViewModel WorksetTab(RevitDataReader reader, List<FamilyTypeInfo> rows)
    {
        var worksetTab = (WorkSetViewModel)RuntimeHelpers.GetUninitializedObject(typeof(WorkSetViewModel));
        typeof(WorkSetViewModel).GetField("_documentInfoViewModel", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(worksetTab, reader);
        worksetTab.WorksetListOfFamilyTypeInfo = rows;
        worksetTab.Categories = new CategoryInfo().GetCategoryList(rows);
        worksetTab.RuleItemsSource = new ObservableCollection<Rule>();
        return worksetTab;
    }

    [Theory]
    [InlineData("Not Equals To", "Fire", false)]
    [InlineData("Contains", "ir", true)]
    [InlineData("Contains", "IR", false)]
    public void A_rule_compares_the_parameter_value_by_its_evaluation(string evaluation, string value, bool expected)
    {
        var model = new FamilyReviserModel();
        model.Door900.AddParameter(new Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS, StorageType.String, "Fire"));
        var reader = new RevitDataReader(model.Doc);
        var rule = new Rule(true)
        {
            FirstParameter = reader.GetCommonParameters().Single(p => p.BuiltInParameter == BuiltInParameter.ALL_MODEL_TYPE_COMMENTS),
            FirstParameterEvaluation = evaluation,
            FirstParameterValue = value
        };

        Assert.Equal(expected, rule.EvaluateRule(reader, model.Door900.Id.Value));
    }

    [Fact]
    public void A_rule_on_a_parameter_the_type_lacks_does_not_match()
    {
        var model = new FamilyReviserModel();
        var reader = new RevitDataReader(model.Doc);
        var rule = new Rule(true)
        {
            FirstParameter = reader.GetCommonParameters().Single(p => p.BuiltInParameter == BuiltInParameter.ALL_MODEL_TYPE_COMMENTS),
            FirstParameterValue = ""
        };

        Assert.False(rule.EvaluateRule(reader, model.Door900.Id.Value));
    }

    [Fact]
    public void Health_check_reports_an_in_place_family_as_invalid_and_an_unused_one_as_warning()
    {
        var model = new FamilyReviserModel();
        var generic = Category.GetCategory(model.Doc, BuiltInCategory.OST_GenericModel);
        var inPlace = model.Doc.Add(new Family { Name = "Bench", FamilyCategory = generic, IsInPlace = true });
        model.Doc.Add(new FamilyInstance { Symbol = model.Doc.Add(new FamilySymbol { Name = "Bench", Family = inPlace }) });
        var unused = model.Doc.Add(new Family { Name = "Lamp", FamilyCategory = generic });
        model.Doc.Add(new FamilySymbol { Name = "L1", Family = unused });
        var manager = new FamilyTypeManager(model.UiDoc, false);
        var rows = new List<FamilyTypeInfo>();
        manager.BuildFamilyTypeInfoList(rows, manager.GetFamiliesInDocument(model.Doc, true));
        var checkedFamilies = new List<string>();

        new CheckingRunner(model.Doc).UpdateModel(rows, checkedFamilies.Add, new CancelState());

        FamilyHealthStatus HealthOf(string family) => rows.First(r => r.FamilyInfo.Name == family).FamilyHealth.Health;
        Assert.Equal(FamilyHealthStatus.Invalid, HealthOf("Bench"));
        Assert.Equal(FamilyHealthStatus.Warning, HealthOf("Lamp"));
        Assert.Equal(FamilyHealthStatus.Valid, HealthOf("Window"));
        Assert.Equal(4, checkedFamilies.Count);
    }

    [Fact]
    public void Health_check_stops_when_cancelled()
    {
        var model = new FamilyReviserModel();
        var manager = new FamilyTypeManager(model.UiDoc, false);
        var rows = new List<FamilyTypeInfo>();
        manager.BuildFamilyTypeInfoList(rows, manager.GetFamiliesInDocument(model.Doc, true));

        new CheckingRunner(model.Doc).UpdateModel(rows, null, new CancelState { CancelRequested = true });

        Assert.All(rows, r => Assert.Null(r.FamilyHealth));
    }
}

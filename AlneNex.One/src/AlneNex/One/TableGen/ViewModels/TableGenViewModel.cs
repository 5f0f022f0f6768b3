/*
 * The main window's model: the project's spreadsheet links as a staging list. Adding (the add
 * dialog's links), editing, duplicating (a copy under a free name) and deleting only mark the
 * links (to add, modified, to duplicate, to trash; a link not yet made is simply dropped); Apply
 * runs the marks in Revit through the add-in's external event. Update Views and Update Views
 * (Data only) redraw the chosen links' views at once. The paths of the chosen links switch between
 * absolute and relative to the project's folder (an unsaved project has none). A made link whose
 * workbook changed since its view was drawn shows as out of date, and Apply redraws it. The style mapping of the style
 * tabs goes with every run, and the issues of the last run are kept for the report window, which
 * ReportsReady asks the window to show.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.TableGen.Core;
using AlneNex.One.TableGen.TableGen.Init;
using AlneNex.One.TableGen.UI;
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.TGDatabaseLayer.Enums;
using AlneNex.One.TGDatabaseLayer.StyleMapping;
using AlneNex.One.TGDatabaseLayer.TableGenManagers;
using AlneNex.One.UIBehaviours.Extensions;
using Autodesk.Revit.DB;

namespace AlneNex.One.TableGen.ViewModels
{
    public class TableGenViewModel : ViewModelBase
    {
        private SelectedExcel _selectedTable;
        private List<SelectedExcel> _selectedTables = new List<SelectedExcel>();
        private bool _dataOnly;

        public TableGenViewModel(Document document)
        {
            Document = document;
            SharedViewModel.Document = document;
            DatabaseManager.ProjectFolder = TableGenInit.ProjectFolder(document.PathName);
            Tables = new ObservableCollection<SelectedExcel>(DatabaseManager.LoadTables(document));
            StyleMapping = TableGenEvent.LoadStyleMapping(document);
            foreach (var table in Tables.Where(t => t.UpdateState == UpdateStates.None && t.ViewId >= 0 && IsOutOfDate(t)))
                table.UpdateState = UpdateStates.UpdatedWithOutOfDate;
        }

        public Document Document { get; }

        public ObservableCollection<SelectedExcel> Tables { get; }

        public StyleMappingDto StyleMapping { get; }

        public SelectedExcel SelectedTable
        {
            get => _selectedTable;
            set => SetProperty(ref _selectedTable, value);
        }

        /// <summary>
        /// The rows chosen in the list (the single selected one when none is set).
        /// </summary>
        public List<SelectedExcel> SelectedTables
        {
            get => _selectedTables.Count > 0 || SelectedTable == null ? _selectedTables : new List<SelectedExcel> { SelectedTable };
            set => SetProperty(ref _selectedTables, value ?? new List<SelectedExcel>());
        }

        /// <summary>
        /// The general tab's choice: Update Views redraws the data only.
        /// </summary>
        public bool DataOnly
        {
            get => _dataOnly;
            set => SetProperty(ref _dataOnly, value);
        }

        public List<Report> Reports { get; private set; } = new List<Report>();

        public List<Report> StyleReports { get; private set; } = new List<Report>();

        public event Action ReportsReady;

        private static bool IsOutOfDate(SelectedExcel table)
        {
            var path = DatabaseManager.ResolvePath(table.FilePath);
            return File.Exists(path) && File.GetLastWriteTimeUtc(path) > table.LastSynced;
        }

        [BindableMethod]
        public void Add()
        {
            SharedViewModel.TablesToAdd.Clear();
            if (new AddOrUpdateExcelWindow(Tables.ToList()).ShowDialog() == true)
                TakeStagedTables();
        }

        /// <summary>
        /// Takes the links the add dialog made into the list.
        /// </summary>
        public void TakeStagedTables()
        {
            foreach (var table in SharedViewModel.TablesToAdd)
                Tables.Add(table);
            SharedViewModel.TablesToAdd.Clear();
        }

        [BindableMethod]
        public void Edit()
        {
            var table = SelectedTable;
            if (table == null) return;
            var window = new AddOrUpdateExcelWindow(Tables.Where(t => t != table).ToList(), table);
            ((UpdateViewModel)window.DataContext).Init();
            window.ShowDialog();
        }

        [BindableMethod]
        public void Delete()
        {
            var tables = SelectedTables;
            if (tables.Count == 0 || !ShowMessage.Show(LangDictTG.MsgSureToDeleteTables, MessageBoxButtons.YesNo)) return;
            MarkToDelete(tables);
        }

        public void MarkToDelete(IEnumerable<SelectedExcel> tables)
        {
            foreach (var table in tables.ToList())
            {
                if (table.ViewId < 0)
                {
                    Tables.Remove(table);
                    continue;
                }

                table.UpdateState = UpdateStates.ToTrash;
                table.ActionType = ActionTypes.Delete;
            }
        }

        /// <summary>
        /// Copies each link under the first free name "name 001", "name 002", ... of its kind.
        /// </summary>
        [BindableMethod]
        public void Duplicate()
        {
            foreach (var table in SelectedTables.ToList())
            {
                var copy = table.Clone();
                var number = 1;
                while (Tables.Any(t => t.ImportTypeId == table.ImportTypeId && t.ViewName == $"{table.ViewName} {number:D3}")
                       || ((ViewType)table.ImportTypeId).ViewNamed(Document, $"{table.ViewName} {number:D3}") != null)
                    number++;
                copy.ViewName = $"{table.ViewName} {number:D3}";
                copy.ViewId = -1;
                copy.XlNdaName = null;
                copy.UpdateState = UpdateStates.ToDuplicate;
                copy.ActionType = ActionTypes.Duplicate;
                Tables.Add(copy);
            }
        }

        [BindableMethod]
        public void Apply() => Run(TableGenActions.Apply, null);

        [BindableMethod]
        public void UpdateViews() => Run(DataOnly ? TableGenActions.UpdateDataOnly : TableGenActions.Update, SelectedTables.Where(t => t.ViewId >= 0));

        [BindableMethod]
        public void UpdateViewsDataOnly() => Run(TableGenActions.UpdateDataOnly, SelectedTables.Where(t => t.ViewId >= 0));

        private void Run(TableGenActions action, IEnumerable<SelectedExcel> targets)
        {
            var tables = Tables.ToList();
            var job = new TableGenEvent(tables, StyleMapping, action, targets) { Completed = OnCompleted };
            GeneralFunction.RaiseEvent(RevitApplication.EventHandler, job);
            RevitApplication.EventHandler.Raise();
        }

        private void OnCompleted(TableGenEvent job)
        {
            foreach (var removed in Tables.Except(job.Tables).ToList())
                Tables.Remove(removed);
            Reports = job.Reports;
            StyleReports = job.StyleReports;
            ReportsReady?.Invoke();
        }

        /// <summary>
        /// Switches the chosen links between an absolute path and one relative to the project's
        /// folder; false when the project is not saved yet.
        /// </summary>
        public bool ToggleRelativePaths(IEnumerable<SelectedExcel> tables)
        {
            if (string.IsNullOrEmpty(DatabaseManager.ProjectFolder)) return false;
            foreach (var table in tables)
                table.FilePath = DatabaseManager.TogglePath(table.FilePath);
            return true;
        }

        [BindableMethod]
        public void AbsoluteRelativePath()
        {
            if (!ToggleRelativePaths(SelectedTables))
                ShowMessage.Show(LangDictTG.MsgSaveYourProjectFirst, MessageBoxButtons.OK);
        }

        [BindableMethod]
        public void OpenFiles() => Open(t => DatabaseManager.ResolvePath(t.FilePath), File.Exists, LangDictTG.MsgFileNotFound);

        [BindableMethod]
        public void OpenFolders() => Open(t => Path.GetDirectoryName(DatabaseManager.ResolvePath(t.FilePath) ?? string.Empty), Directory.Exists, LangDictTG.MsgFolderNotFound);

        private void Open(Func<SelectedExcel, string> path, Func<string, bool> exists, string notFound)
        {
            foreach (var target in SelectedTables.Select(path).Distinct())
            {
                if (!string.IsNullOrEmpty(target) && exists(target))
                    Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
                else
                    ShowMessage.Show(notFound, MessageBoxButtons.OK);
            }
        }
    }
}

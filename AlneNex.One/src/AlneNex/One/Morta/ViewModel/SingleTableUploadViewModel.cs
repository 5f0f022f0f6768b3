/*
 * Behind the upload windows: the table the data factory gives, shown as a grid, the name it is
 * uploaded under, and Morta's tables, of which one may be chosen to take the rows in place of its
 * own. Upload sends the table: into the chosen (or same-named) table, emptied first when it is
 * overwritten, or into a new table with the table's columns. Each table's outcome is a line of the
 * report, shown once the upload is over.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Morta.Interfaces;
using AlneNex.One.Morta.Model;
using AlneNex.One.Morta.Model.CustomTable;
using AlneNex.One.SheetLink;

namespace AlneNex.One.Morta.ViewModel
{
    public class SingleTableUploadViewModel : ViewModelBase
    {
        protected List<Report> reports = new List<Report>();
        private object _window;
        private TableInfo _table;
        private string _tableName;
        private TableInfo _selectedTable;

        public SingleTableUploadViewModel(UploadContext uploadContext, IDataFactory dataFactory)
        {
            Context = uploadContext;
            DataFactory = dataFactory;
            Table = LoadTable();
            UploadCommand = new CommandBase(() => _ = UploadAsync());
        }

        public Window Window
        {
            get => (Window)_window;
            set
            {
                _window = value;
                if (value != null) _ = LoadTablesAsync();
            }
        }

        public UploadContext Context { get; }

        public IDataFactory DataFactory { get; }

        public ObservableCollection<TableInfo> Tables { get; } = new ObservableCollection<TableInfo>();

        public List<Report> Reports => reports;

        public ICommand UploadCommand { get; }

        public TableInfo Table
        {
            get => _table;
            protected set
            {
                _table = value;
                TableName = value?.Name;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Preview));
            }
        }

        public string TableName
        {
            get => _tableName;
            set => SetProperty(ref _tableName, value);
        }

        /// <summary>A Morta table chosen to take the rows; none uploads into a new table.</summary>
        public TableInfo SelectedTable
        {
            get => _selectedTable;
            set => SetProperty(ref _selectedTable, value);
        }

        /// <summary>The table as the grid shows it.</summary>
        public DataView Preview
        {
            get
            {
                var data = new DataTable();
                if (Table == null) return data.DefaultView;
                foreach (var column in Table.ParameterModels)
                    data.Columns.Add(data.Columns.Contains(column.Name) ? column.Name + " " + data.Columns.Count : column.Name);
                foreach (var row in Table.Rows)
                    data.Rows.Add(row.Take(data.Columns.Count).Cast<object>().ToArray());
                return data.DefaultView;
            }
        }

        protected virtual TableInfo LoadTable() => DataFactory?.GetTable();

        public async Task LoadTablesAsync()
        {
            try
            {
                var tables = await Context.Client.GetTablesAsync();
                Tables.Clear();
                foreach (var table in tables) Tables.Add(table);
            }
            catch (Exception ex)
            {
                reports.Add(new MortaReport(string.Empty, ex.Message, ReportStates.Error));
            }
        }

        public async Task UploadAsync()
        {
            reports = new List<Report>();
            if (Table == null) return;
            Table.Name = string.IsNullOrWhiteSpace(TableName) ? Table.Name : TableName;
            Table.Id = SelectedTable?.Id;
            await UploadMultipleToMorta(Table, SelectedTable != null);
            ShowReports();
        }

        /// <summary>
        /// Uploads one table and reports it: into the Morta table of its id (of its name when it has
        /// no id) when there is one (emptied first with overwrite), else into a new table.
        /// </summary>
        protected async Task UploadMultipleToMorta(TableInfo table, bool overwrite)
        {
            try
            {
                var existing = (await Context.Client.GetTablesAsync())
                    .FirstOrDefault(t => table.Id != null ? t.Id == table.Id : t.Name == table.Name);
                if (existing == null)
                {
                    await Context.Client.CreateTableAsync(table);
                }
                else
                {
                    table.Id = existing.Id;
                    if (overwrite) await Context.Client.DeleteRowsAsync(existing.Id);
                }

                var count = await Context.Client.InsertRowsAsync(table.Id, table);
                reports.Add(new MortaReport(table.Name, string.Format(RevitPublicResources.MortaTableUploaded, count), ReportStates.Successful));
            }
            catch (Exception ex)
            {
                reports.Add(new MortaReport(table.Name, string.Format(RevitPublicResources.MortaUploadFailed, ex.Message), ReportStates.Error));
            }
        }

        protected void ShowReports()
        {
            if (_window == null || reports.Count == 0) return;
            OpenReportsWindow();
        }

        private void OpenReportsWindow()
        {
            new ReportsWindow(new ReportsViewModel(reports, typeof(MortaReport)), false) { Owner = Window }.ShowDialog();
        }
    }
}

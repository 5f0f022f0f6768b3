/*
 * The SheetLink window: a model-categories tab and a schedules tab (the first is hidden in a
 * family document), each with its view model, and the actions on the shown tab: export to a
 * workbook, to Google Drive or to Morta, import an edited workbook, preview, isolate and section
 * box. One window is open at a time (Instance).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.ViewModels;

namespace AlneNex.One.SheetLink.UI.Windows
{
    public partial class MainWindow : AlneNexWindow
    {
        private readonly ModelCategoryModel _categories;
        private readonly ScheduleWindowModel _schedules;

        public MainWindow(UIDocument uidoc, string productName)
        {
            Instance = this;
            SheetLinkContext.SetApplication(uidoc.Application);
            SheetLinkContext.PluginInfo = new Commons.Models.PluginInfo { Name = productName, ProductName = productName };
            InitializeComponent();
            PluginName = productName;
            DataContext = MainWindowModel.Instance = new MainWindowModel();
            _categories = new ModelCategoryModel(uidoc, this, CategoriesControl);
            CategoriesControl.DataContext = _categories;
            _categories.ElementsOptionChanged();
            _schedules = new ScheduleWindowModel(uidoc, this, SchedulesControl);
            SchedulesControl.DataContext = _schedules;
            CategoriesControl.Profiles.Folder = ProfilesFolder("Categories");
            SchedulesControl.Profiles.Folder = ProfilesFolder("Schedules");
            if (uidoc.Document.IsFamilyDocument) MainWindowModel.Instance.SelectedTabIndex = 1;
            Closed += OnClosed;
        }

        public static MainWindow Instance { get; private set; }

        /// <summary>Where the profiles of a tab are kept.</summary>
        public static string ProfilesFolder(string tab) =>
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AlneNex", "SheetLink", "Profiles", tab);

        private CategoryBaseModel Active => Tabs.SelectedIndex == 1 ? _schedules : (CategoryBaseModel)_categories;

        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            Active.WriteAsDatabaseSheet = DatabaseSheet.IsChecked == true;
            Active.OnExportClicked();
        }

        private void OnDriveClick(object sender, RoutedEventArgs e) => Active.ExportToDrive(new ExportOption(null));

        private void OnMortaClick(object sender, RoutedEventArgs e) => Active.ExportToMorta(new ExportOption(null));

        private void OnImportClick(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Excel (*.xlsx)|*.xlsx" };
            if (dialog.ShowDialog(this) == true) Active.ImportWorkbook(dialog.FileName);
        }

        private void OnPreviewClick(object sender, RoutedEventArgs e)
        {
            var showPreview = new Action<List<ExportSeries>, string>(ShowPreview);
            if (Active == _schedules) _schedules.GetData(showPreview);
            else _categories.GetData(showPreview);
        }

        private void OnIsolateClick(object sender, RoutedEventArgs e) => Active.Isolate();

        private void OnSectionBoxClick(object sender, RoutedEventArgs e) => Active.SectionBox();

        private void ShowPreview(List<ExportSeries> series, string text)
        {
            StatusText.Text = text;
            var tabs = new TabControl();
            foreach (var item in series)
            {
                var table = new DataTable();
                foreach (var parameter in item.Parameters) table.Columns.Add(table.Columns.Contains(parameter.HeaderName) ? parameter.HeaderName + " " + table.Columns.Count : parameter.HeaderName);
                foreach (var row in item.Values) table.Rows.Add(row.Cast<object>().ToArray());
                tabs.Items.Add(new TabItem { Header = item.SheetName, Content = new DataGrid { ItemsSource = table.DefaultView, IsReadOnly = true } });
            }

            new Window { Title = text, Owner = this, Width = 800, Height = 500, Content = tabs }.ShowDialog();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            _categories.CustomDispose();
            _schedules.CustomDispose();
            Instance = null;
            MainWindowModel.Instance = null;
        }
    }
}

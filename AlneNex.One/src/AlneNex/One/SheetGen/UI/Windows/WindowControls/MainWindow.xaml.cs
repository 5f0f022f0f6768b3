/*
 * The sheet manager's main window: the sheets grid with its parameter columns and actions, and the
 * placeholders tab. Its view model comes from the container; the window keeps itself with the open
 * windows, so the command brings it forward on a second run; its closing runs the view model's
 * WindowClosedCmd.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.disGeneratedServiceProvider;
using AlneNex.One.SheetGen.Models.Interfaces;
using AlneNex.One.SheetGen.ViewModels;
using Support;

namespace AlneNex.One.SheetGen.Windows.WindowControls
{
    public partial class MainWindow : AlneNexWindow, IMainWindow
    {
        private readonly MainWindowViewModel _viewModel;
        private readonly int _fixedColumns;

        /// <summary>
        /// The window open before this one, if any, is closed.
        /// </summary>
        public MainWindow(IMainWindow openWindow)
        {
            InitializeComponent();
            if (openWindow is Window previous)
                previous.Close();
            _fixedColumns = SheetsGrid.Columns.Count;
            _viewModel = ContainerHolder.SecondaryContainer.GetService<MainWindowViewModel>(false);
            DataContext = _viewModel;
            _viewModel.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(MainWindowViewModel.ColumnCollection))
                    ShowParameterColumns();
            };
            ShowParameterColumns();
            mtdServiceProvider.SetService(this);
        }

        /// <summary>
        /// Puts the window in front, restored when it was minimized.
        /// </summary>
        public void BringIntoView()
        {
            if (WindowState == WindowState.Minimized)
                WindowState = WindowState.Normal;
            Activate();
            Focus();
        }

        private void ShowParameterColumns()
        {
            SheetsGrid.ShowParameterColumns(_fixedColumns, _viewModel.ColumnCollection);
        }

        /// <summary>
        /// A value typed in a parameter column goes through the row's parameter, which marks the
        /// sheet modified, so Apply writes it.
        /// </summary>
        private void SheetsGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.Row.Item is SheetInfo row)
                e.ApplyParameterEdit(_viewModel.ColumnCollection, row.Parameters, (parameter, text) => parameter.SetValue(text, row));
        }

        private void SheetsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SelectedSheets = SheetsGrid.SelectedItems.Cast<SheetInfo>().ToList();
            _viewModel.HighlightedSheetsChanged();
        }

        private void BatchActions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
                _viewModel.SheetsBatchActionChanged();
        }

        private void ExportImport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded && _viewModel.SelectedActionIndex > 0)
                _viewModel.BatchActionSelectionChanged();
        }

        private void PlaceholdersTab_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel.PlaceholdersViewModel.ViewLoadedCmd.Execute(null);
        }

        private void Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            _viewModel?.SearchTextChanged();
        }
    }
}

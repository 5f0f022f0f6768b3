/*
 * The view manager's window. Its content, the view model over the document's views, is built by
 * InitializeContent, which the command calls after keeping the window with the open windows. When
 * the sheet manager is open too, the view manager follows its settings.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.Models.Interfaces;
using AlneNex.One.SheetGen.ViewModels;

namespace AlneNex.One.SheetGen.Windows.WindowControls
{
    public partial class ViewManager : AlneNexWindow, IViewManager
    {
        private bool _useMainWindowSettings;

        /// <summary>
        /// The window open before this one, if any, is closed.
        /// </summary>
        public ViewManager(IViewManager openWindow)
        {
            InitializeComponent();
            if (openWindow is Window previous)
                previous.Close();
        }

        public bool IsOpenedFromSheetGen { get; set; }

        public bool IsSheetGenOpen { get; set; }

        /// <summary>
        /// Set when the sheet manager's window is open, so both share its settings.
        /// </summary>
        public bool UseMainWindowSettings
        {
            get => _useMainWindowSettings;
            set
            {
                _useMainWindowSettings = value;
                IsSheetGenOpen = value;
            }
        }

        /// <summary>
        /// The columns of the parameters chosen in the view model's Parameters dialog follow the
        /// views grid's own columns.
        /// </summary>
        public void InitializeContent()
        {
            InitializeViewModel();
            int fixedColumns = ViewsGrid.Columns.Count;
            var viewModel = (ViewManagerViewModel)DataContext;
            viewModel.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(ViewManagerViewModel.ColumnCollection))
                    ViewsGrid.ShowParameterColumns(fixedColumns, viewModel.ColumnCollection);
            };
            ViewsGrid.ShowParameterColumns(fixedColumns, viewModel.ColumnCollection);
        }

        partial void InitializeViewModel();

        /// <summary>
        /// A name typed in a grid's name column goes through the row's UpdateName, which marks the
        /// row renamed, so Apply sends it; the column doesn't write the name itself. A value typed
        /// in a parameter column goes through the row's SetParameterValue the same way.
        /// </summary>
        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit && e.Column.SortMemberPath == nameof(ViewManagerView.ViewName)
                && e.EditingElement is TextBox box && e.Row.Item is ViewManagerView row)
                row.UpdateName(box.Text);
            else if (e.Row.Item is ViewManagerView view)
                e.ApplyParameterEdit(((ViewManagerViewModel)DataContext).ColumnCollection, view.Parameters, (parameter, text) => view.SetParameterValue(parameter, text));
        }

        public void BringIntoView()
        {
            if (WindowState == WindowState.Minimized)
                WindowState = WindowState.Normal;
            Activate();
            Focus();
        }
    }
}

/*
 * The view manager's window. Its content, the view model over the document's views, is built by
 * InitializeContent, which the command calls after keeping the window with the open windows. When
 * the sheet manager is open too, the view manager follows its settings.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.Models.Interfaces;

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

        public void InitializeContent()
        {
            InitializeViewModel();
        }

        partial void InitializeViewModel();

        /// <summary>
        /// A name typed in a grid's name column goes through the row's UpdateName, which marks the
        /// row renamed, so Apply sends it; the column shows the name one way.
        /// </summary>
        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit && e.Column.SortMemberPath == nameof(ViewManagerView.ViewName)
                && e.EditingElement is TextBox box && e.Row.Item is ViewManagerView row)
                row.UpdateName(box.Text);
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

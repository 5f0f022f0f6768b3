/*
 * Shows a view model's report rows in a data grid whose columns are built at run time from the
 * view model's column descriptors, with height and title also taken from it. The constructor runs
 * the setup in order: data context, layout, columns, rows, then the optional context menu and
 * license. Saving an issue and showing elements are both handed back to the view model.
 */
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.Commons.Interfaces;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Linq;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.Utils.CommonUtils;

namespace AlneNex.One.Commons.UI.Windows
{
    /// <summary>
    /// Interaction logic for ReportsWindow.xaml
    /// </summary>
    public partial class ReportsWindow : AlneNexWindow
    {
        readonly BaseReportsViewModel BaseReportsViewModel;

        public ReportsWindow(BaseReportsViewModel viewModel, bool addContextMenu = true)
        {
            this.BaseReportsViewModel = viewModel;
            // Set before InitializeComponent so any bindings declared in the markup resolve
            // against the view model as soon as they are created.
            this.DataContext = this.BaseReportsViewModel;

            this.InitializeComponent();
            this.CenterOwnerWindow(RevitService.CurrentUIApplication.MainWindowHandle);

            if (viewModel.GetType().Name == "ClashDetectionVM")
            {
                if (this.reportsGrid.Columns.Count > 0)
                {
                    // For clash detection the first grid column is dropped; the count check avoids
                    // an out-of-range exception on an empty grid.
                    this.reportsGrid.Columns.RemoveAt(0);
                }
            }

            if (this.BaseReportsViewModel.Columns != null)
            {
                if (this.BaseReportsViewModel.Columns.Count > 0)
                {
                    // Turning off auto generation means only the columns built below appear; a
                    // null or empty descriptor list leaves the grid generating columns from the
                    // report properties.
                    this.reportsGrid.AutoGenerateColumns = false;
                    foreach (var column in this.BaseReportsViewModel.Columns)
                    {
                        if (!column.SkipOnDisplay)
                        {
                            var newDataGridColumn = new DataGridTextColumn
                            {
                                Binding = new Binding(column.PropertyName),
                                Header = column.Name,
                                Width = column.Width,
                                IsReadOnly = true
                            };

                            if (column.WrapText)
                            {
                                // Wrapping is applied through a cell style setter so long text
                                // grows the row height instead of being cut at the column width.
                                var style = new System.Windows.Style(typeof(DataGridCell));
                                style.Setters.Add(new Setter(System.Windows.Controls.TextBlock.TextWrappingProperty, System.Windows.TextWrapping.Wrap));
                                newDataGridColumn.CellStyle = style;
                            }

                            this.reportsGrid.Columns.Add(newDataGridColumn);
                        }
                    }
                }
            }

            this.reportsGrid.ItemsSource = this.BaseReportsViewModel.Reports;
            this.Height = this.BaseReportsViewModel.WindowHeight;
            this.Title = this.BaseReportsViewModel.Title;

            if (addContextMenu)
            {
                this.AddContextMenu();
            }

            // The window shows the add-in's licence state from the start.
            this.ApplyLicense(this.IsLicenseValid());
        }

        private void AddContextMenu()
        {
            this.reportsGrid.ContextMenu = new ContextMenu();
            var menuSelectHighlighted = new MenuItem { Header = "Show Highlighted Elements" };
            var image = ImageLoader.LoadImage("search.png", "../../Resources/Images/", GeneralFunction.Container.GetService<Interfaces.ICustomLogger>(false));
            if (image != null)
            {
                menuSelectHighlighted.Icon = image;
            }
            menuSelectHighlighted.Click += this.SelectHighlightedItems;
            this.reportsGrid.ContextMenu.Items.Add(menuSelectHighlighted);
        }

        private void SelectHighlightedItems(object sender, RoutedEventArgs e)
        {
            if (this.BaseReportsViewModel is Interfaces.IShowElements viewModel)
            {
                // Passes every row in the grid's items view, not only the selected ones, and each
                // row must be a Report or Cast throws. View models without IShowElements make this
                // a no-op.
                viewModel.ShowHighlightedItems(this.reportsGrid.Items.Cast<Report>().ToList());
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSaveIssue_Click(object sender, RoutedEventArgs e)
        {
            this.BaseReportsViewModel.SaveIssue();
        }
    }
}

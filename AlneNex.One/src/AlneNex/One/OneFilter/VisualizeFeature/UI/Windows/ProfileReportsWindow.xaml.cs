/*
 * Shows a report view model's Reports in a grid, with a label describing the view, and exports
 * them on request through the view model's own export (SaveIssue). The constructor shapes the grid after InitializeComponent. In
 * profiling mode the first column defined in XAML is dropped. When Columns has entries,
 * automatic column generation is switched off and a read-only text column is added for each entry
 * not skipped on display.
 */
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Commons.WindowControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Windows
{
    public partial class ProfileReportsWindow : AlneNexWindow
    {
        private readonly BaseReportsViewModel viewModel;

        public ProfileReportsWindow(BaseReportsViewModel viewModel, string viewInformation)
        {
            this.viewModel = viewModel;
            DataContext = this.viewModel;
            InitializeComponent();
            ApplyAccent();
            this.viewInformationLabel.Content = viewInformation;
            // The count check keeps RemoveAt(0) from throwing when the grid has no columns.
            if (viewModel.IsProfiling)
            {
                if (this.reportGrid.Columns.Count > 0)
                {
                    this.reportGrid.Columns.RemoveAt(0);
                }
            }

            // Add report columns if those exist
            if (this.viewModel.Columns != null)
            {
                if (this.viewModel.Columns.Count > 0)
                {
                    // With auto-generation off, only the declared columns appear, and entries with
                    // IsParameter set get no column from this loop.
                    this.reportGrid.AutoGenerateColumns = false;
                    foreach (var item in this.viewModel.Columns)
                    {
                        if (!item.SkipOnDisplay)
                        {
                            this.reportGrid.Columns.Add(new DataGridTextColumn
                            {
                                Binding = new Binding(item.PropertyName),
                                Header = item.Name,
                                Width = item.Width,
                                IsReadOnly = true
                            });
                        }
                    }
                }
            }

            // Items are bound after the columns exist, and each column's binding path is resolved
            // against the items in Collection.
            this.reportGrid.ItemsSource = this.viewModel.Reports;
            CommonUtils.ApplyRevitLangIfExist(this);
            CommonUtils.ApplyAccent(Commons.Constants.Preferences.GetAccentColor());
        }

        private void ApplyAccent() => CommonUtils.ApplyAccent(Commons.Constants.Preferences.GetAccentColor());

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnSaveIssue_Click(object sender, RoutedEventArgs e)
        {
            // Export is left entirely to the view model.
            this.viewModel.SaveIssue();
        }
    }
}

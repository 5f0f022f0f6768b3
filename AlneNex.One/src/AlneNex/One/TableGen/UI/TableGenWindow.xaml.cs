/*
 * The tool's main window: the links list with its actions, and the general, text style and line
 * style tabs. The style grids show the view model's mapping through list views, so their custom
 * sort applies; the general tab's two choices are a full update and a data-only one. When a run
 * ends with issues (or styles made) the report windows show them, otherwise the changes are
 * confirmed. Only one main window is open at a time (Current).
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.Internationalized;
using AlneNex.One.TableGen.Models;
using AlneNex.One.TableGen.TableGen.Models;
using AlneNex.One.TableGen.ViewModels;

namespace AlneNex.One.TableGen.UI
{
    public partial class TableGenWindow : AlneNexWindow
    {
        private readonly TableGenViewModel _viewModel;

        public TableGenWindow(TableGenViewModel viewModel)
        {
            InitializeComponent();
            DataContext = _viewModel = viewModel;
            Current = this;
            Closed += (s, e) => Current = null;

            GeneralTabItem.Header = LangDictTG.BatchAction;
            TextStylesTabItem.Header = TableGenStrings.StyleTypeText;
            LineStylesTabItem.Header = TableGenStrings.StyleTypeLine;
            GeneralTab.PrimaryRadioButton.Content = LangDictTG.UpdateSingle;
            GeneralTab.SecondaryRadioButton.Content = LangDictTG.UpdateSingleDataOnly;
            GeneralTab.PrimaryRadioButton.IsChecked = !viewModel.DataOnly;
            GeneralTab.SecondaryRadioButton.IsChecked = viewModel.DataOnly;
            GeneralTab.SecondaryRadioButton.Checked += (s, e) => _viewModel.DataOnly = true;
            GeneralTab.PrimaryRadioButton.Checked += (s, e) => _viewModel.DataOnly = false;
            TextStylesTab.TextGrid.ItemsSource = new ListCollectionView(viewModel.StyleMapping.TextStyles);
            LineStylesTab.LinesGrid.ItemsSource = new ListCollectionView(viewModel.StyleMapping.LineStyles);
            viewModel.ReportsReady += ShowReports;
        }

        public static TableGenWindow Current { get; private set; }

        private void TablesGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SelectedTables = TablesGrid.SelectedItems.Cast<TGDatabaseLayer.SelectedExcel>().ToList();
        }

        private void ShowReports()
        {
            TablesGrid.Items.Refresh();
            (TextStylesTab.TextGrid.ItemsSource as ListCollectionView)?.Refresh();
            if (_viewModel.StyleReports.Count > 0)
                new ReportsWindow(new ReportsViewModel(_viewModel.StyleReports, typeof(StyleCreationReport))) { Owner = this }.ShowDialog();
            if (_viewModel.Reports.Count > 0)
                new ReportsWindow(new ReportsViewModel(_viewModel.Reports, typeof(ReportInfo))) { Owner = this }.ShowDialog();
            else
                ShowMessage.Show(LangDictTG.MsgChangesApplied, MessageBoxButtons.OK);
        }
    }
}

/*
 * The room views window: the grid of rooms and spaces bound to its view model. It shows the
 * report of a run that could not do everything, and asks before views that are open get deleted.
 */
using System;
using System.Collections.Generic;
using AlneNex.One.Commons.WindowControl;
using AlneNex.RoomPro.ViewModels;

namespace AlneNex.RoomPro.UI.Windows
{
    public partial class MainWindow : AlneNexWindow
    {
        public MainWindow(MainWindowViewModel viewModel)
        {
            DataContext = viewModel;
            viewModel.ErrorsReported += ShowReport;
            viewModel.Confirm = Confirm;
            InitializeComponent();
        }

        private void ShowReport(List<Tuple<string, string>> reportItems)
        {
            new ErrorsReportWindow(reportItems) { Owner = this }.ShowDialog();
        }

        private bool Confirm(string message)
        {
            return new WarningWindow { DataContext = message, Owner = this }.ShowDialog() == true;
        }
    }
}

/*
 * Shows a list of error reports bound to a ReportsViewModel and lets subscribers know through
 * OnClose when the window starts closing.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.OneFilter.ContainsFeature
{
    public partial class ReportsWindow : AlneNexWindow
    {
        public delegate void OnCloseHandler();
        public event OnCloseHandler OnClose;
        public ReportsWindow(IEnumerable<Report> reports)
        {
            this.DataContext = new ReportsViewModel(reports);
            this.Title = "Error Messages";
            InitializeComponent();
        }

        private void wndReports_Closing(object sender, CancelEventArgs e)
        {
            // The event is raised from Closing, before the window is gone, so handlers run while
            // it still exists.
            OnClose?.Invoke();
        }
    }
}

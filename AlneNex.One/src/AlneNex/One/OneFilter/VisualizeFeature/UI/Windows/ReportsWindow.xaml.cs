/*
 * Lists reports through a ReportsViewModel and raises OnClose as the window begins closing, so a
 * subscriber can react. It takes the user's accent colour as it opens.
 */
using System.Collections.Generic;
using System.ComponentModel;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Windows
{
    public partial class ReportsWindow : AlneNexWindow
    {
        public delegate void OnCloseHandler();
        public event OnCloseHandler OnClose;

        public ReportsWindow(IEnumerable<Report> reports)
        {
            DataContext = new ReportsViewModel(reports);

            ApplyAccent();
            InitializeComponent();
        }

        private void ApplyAccent() => CommonUtils.ApplyAccent(Commons.Constants.Preferences.GetAccentColor());

        private void wndReports_Closing(object sender, CancelEventArgs e)
        {
            // This is raised from Closing, while the window still exists, and the null-conditional
            // call skips it when there are no subscribers.
            OnClose?.Invoke();
        }
    }
}

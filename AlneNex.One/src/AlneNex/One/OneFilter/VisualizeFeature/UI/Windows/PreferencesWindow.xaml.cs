/*
 * Preferences dialog bound to a PreferencesViewModel that is given the window itself.
 */
using System;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Windows
{
    public partial class PreferencesWindow : AlneNexWindow
    {
        public PreferencesWindow()
        {
            DataContext = new PreferencesViewModel(this);
            InitializeComponent();
        }

        private void PreferencesWindow_Closed(object sender, EventArgs e)
        {
            // Closed fires however the dialog is dismissed, so the main window is always
            // re-enabled.
            CommonUtils.GetMainWindow(this).IsEnabled = true;
        }
    }
}

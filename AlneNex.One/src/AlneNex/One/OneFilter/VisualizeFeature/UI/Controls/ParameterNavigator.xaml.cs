/*
 * User control for browsing parameters that creates its own ParameterNavigatorViewModel as data
 * context and, when loaded, applies the Revit language and the accent colour from Preferences.
 */
using AlneNex.One.Commons.Constants;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Controls
{
    public partial class ParameterNavigator : UserControl
    {
        public ParameterNavigator()
        {
            DataContext = new ParameterNavigatorViewModel();
            this.InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.ApplyRevitLangIfExist(this);
            // Loaded fires each time the control enters the visual tree, so the language and
            // accent are re-applied on every re-entry.
            CommonUtils.ApplyAccent(Preferences.GetAccentColor());
        }
    }
}

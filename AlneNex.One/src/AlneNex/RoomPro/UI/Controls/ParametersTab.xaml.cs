/*
 * Code-behind for the parameters tab, wired like the other tabs: on Loaded its window's view model
 * ties the tab to the tab's view model.
 */
using System.Windows;
using AlneNex.RoomPro.ViewModels;

namespace AlneNex.RoomPro.UI.Controls
{
    /// <summary>
    /// Interaction logic for ParametersTab.xaml
    /// </summary>
    public partial class ParametersTab
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ParametersTab()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Handles loaded event
        /// </summary>
        void ParameterTab_Loaded(object sender, RoutedEventArgs e)
        {
            // This handler is added after the SettingsTab handler, which the base constructor
            // subscribed first.
            (Window.GetWindow(this)?.DataContext as SettingsWindowViewModel)?.InitializeTab(this);
        }
    }
}

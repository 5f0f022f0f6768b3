/*
 * Code-behind of a settings tab of the sections and elevations window: when loaded, the window's
 * view model ties the tab to its view model.
 */
using System.Windows;
using AlneNex.RoomPro.ViewModels;

namespace AlneNex.RoomPro.UI.Controls
{
    public partial class SectionNamingTab
    {
        public SectionNamingTab()
        {
            InitializeComponent();
        }

        private void SectionNamingTab_Loaded(object sender, RoutedEventArgs e)
        {
            (Window.GetWindow(this)?.DataContext as SettingsWindowViewModel)?.InitializeTab(this);
        }
    }
}

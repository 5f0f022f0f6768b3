/*
 * Code-behind for the callout tab: when loaded, its window's view model ties the tab to the tab's
 * view model.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.RoomPro.ViewModels;

namespace AlneNex.RoomPro.UI.Controls
{
    /// <summary>
    /// Interaction logic for CalloutsViewTab.xaml
    /// </summary>
    public partial class CalloutsViewTab
    {
        #region Constructors

        public CalloutsViewTab()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        void CallOutViewTab_Loaded(object sender, RoutedEventArgs e)
        {
            // Kept in Loaded because Window.GetWindow finds no window until the tab sits in one.
            (Window.GetWindow(this)?.DataContext as SettingsWindowViewModel)?.InitializeTab(this);
        }

        #endregion
    }
}

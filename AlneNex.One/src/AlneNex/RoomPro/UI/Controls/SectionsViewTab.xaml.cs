/*
 * Code-behind for the section tab, whose combo box and name and description boxes come from the
 * XAML; on Loaded its window's view model ties the tab to the tab's view model.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.RoomPro.ViewModels;

namespace AlneNex.RoomPro.UI.Controls
{
    /// <summary>
    /// Interaction logic for SectionsViewTab.xaml
    /// </summary>
    public partial class SectionsViewTab 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SectionsViewTab"/> class.
        /// </summary>
        public SectionsViewTab()
        {
            // InitializeComponent hooks SectioView_Loaded here, after the base constructor has
            // already hooked its own Loaded handler.
            InitializeComponent();            
        }

        /// <summary>
        /// Handles Loaded event.
        /// </summary>
        void SectioView_Loaded(object sender, RoutedEventArgs e)
        {
            (Window.GetWindow(this)?.DataContext as SettingsWindowViewModel)?.InitializeTab(this);
        }
    }
}

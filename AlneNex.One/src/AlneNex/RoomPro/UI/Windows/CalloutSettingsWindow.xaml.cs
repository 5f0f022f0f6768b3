/*
 * Callout settings window that takes its view model as data context and registers that view
 * model's commands with the UI manager before loading its XAML. On each tab change it caps its
 * maximum height by the kind of content the selected tab holds.
 */
using AlneNex.One.Commons.Utilities;
using AlneNex.One.Commons.WindowControl;
using AlneNex.RoomPro.UI.Controls;
using AlneNex.RoomPro.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.RoomPro.UI.Windows
{
    public partial class CalloutSettingsWindow : AlneNexWindow
    {
        #region Constructors

        #region Public
        public CalloutSettingsWindow(CalloutsSettingsViewModel viewModel)
        {
            //Sets the viewModel as the window's DataContext
            DataContext = viewModel;

            //Encapsulates the viewModel's command delegate into the window, for enabling command tracking
            ApplicationAgent.Instance.UIManager.EncapsulateCommands(viewModel, this);

            // DataContext and command registration come first, so bindings created here resolve
            // against the view model from the start.
            InitializeComponent();
        }


        #region EventHandlers

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Getting the selected item from sender object
            var selectedItem = (sender as TabControl)?.SelectedItem as TabItem;

            // With no TabItem selected, the current MaxHeight is kept.
            if (selectedItem == null)
                return;

            //Casting the content of the selected item to get the visual element
            var selectedTab = selectedItem.Content as SettingsTab;
            // The content is cast two ways because Views is tested as a UserControl, while the
            // other two kinds are tested as SettingsTab. The first matching test wins: for
            // example, a ScheduleSettings tab gives 480. Any other content leaves MaxHeight
            // unchanged.
            var selectedUserControl = selectedItem.Content as UserControl;

            //Adjusts the the windows size based on the type of selected tab
            if (selectedTab is ScheduleSettings)
            { MaxHeight = 480; }

            else
            if (selectedUserControl is Views)
            { MaxHeight = 600; }

            else
            if (selectedTab is ScheduleKeySettingsTab)
            { MaxHeight = this.PreferredHeight(SystemParameters.PrimaryScreenHeight); }
        }

        #endregion
        #endregion
        #endregion
    }
}

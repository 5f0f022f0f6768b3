/*
 * Code-behind for the parameters tab, wired like the other tabs: on Loaded it passes its window's
 * view model to Holder1924, then reports itself to StaticHolder054.
 */
using System.Windows;
using Support;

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
            Holder1924.InitializeViewModel(SharedInstance131.GetViewModel(Window.GetWindow(this)));
            StaticHolder054.NotifyLoaded(this);
        }
    }
}

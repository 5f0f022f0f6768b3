/*
 * Code-behind for the callout tab: when loaded, it passes its window's view model to Holder1924
 * and then reports itself to StaticHolder054.
 */
using System.Windows;
using System.Windows.Controls;
using Support;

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
            Holder1924.InitializeViewModel(SharedInstance131.GetViewModel(Window.GetWindow(this)));
            StaticHolder054.NotifyLoaded(this);
        }

        #endregion
    }
}

/*
 * Code-behind for the section tab, whose combo box and name and description boxes come from the
 * XAML; on Loaded it passes its window's view model to Holder1924 and reports itself to
 * StaticHolder054.
 */
using System.Windows;
using System.Windows.Controls;
using Support;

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
            Holder1924.InitializeViewModel(SharedInstance131.GetViewModel(Window.GetWindow(this)));
            StaticHolder054.NotifyLoaded(this);
        }
    }
}

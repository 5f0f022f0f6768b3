/*
 * When the control loads, passes the result of InstanceHolder086.GetWindow for this control to
 * SharedInstance131.GetViewModel and the returned value to Holder1924.InitializeViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using Support;

namespace AlneNex.One.HideInViews.UI.UserControls {
    public partial class HideInViewsControl : UserControl {
        public HideInViewsControl() {
            InitializeComponent();
        }

        private void HideInViewsControl_OnLoaded(object sender, RoutedEventArgs e) {
            Holder1924.InitializeViewModel(SharedInstance131.GetViewModel(InstanceHolder086.GetWindow(this)));
        }
    }
}

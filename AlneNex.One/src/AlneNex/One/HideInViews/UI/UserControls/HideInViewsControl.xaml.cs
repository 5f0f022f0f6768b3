/*
 * When the control loads, takes the view model of the window it sits in (GetViewModel) and makes
 * it the control's own data context (InitializeViewModel), so the control's bindings reach the
 * window's MainViewModel, and hands it the grid's selected rows.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.HideInViews.UI.ViewModels;

namespace AlneNex.One.HideInViews.UI.UserControls {
    public partial class HideInViewsControl : UserControl {
        public HideInViewsControl() {
            InitializeComponent();
        }

        private void HideInViewsControl_OnLoaded(object sender, RoutedEventArgs e) {
            InitializeViewModel(GetViewModel(Window.GetWindow(this)));
        }

        private static MainViewModel GetViewModel(Window window) => window?.DataContext as MainViewModel;

        private void InitializeViewModel(MainViewModel viewModel) {
            if (viewModel == null) return;
            DataContext = viewModel;
            // The grid's live list of selected rows, which ViewSelected spreads a tick over.
            viewModel.SelectedViews = viewsGrid.SelectedItems;
        }
    }
}

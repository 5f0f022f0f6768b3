/*
 * Hosts the manual ordering view model, which the caller supplies through SetViewModel.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.ViewModels;
using AlneNex.One.Revit.Services;

namespace AlneNex.One.ReOrdering.UI.Windows
{
    public partial class OrderManually : AlneNexWindow, IOrderManually
    {
        public OrderManually()
        {
            CreateBackup.AlneNexMainWindow.SetWindowOwner(this);
            Log.StartLogMethod();
            InitializeComponent();
            Log.EndLogMethod();
        }
        public void SetViewModel(IOrderManuallyViewModel vm)
        {
            DataContext = vm;
        }


        /// <summary>
        /// PreviewMouseDown tunnels, so any press inside ItemsPanel, its button included, opens the
        /// help website before the child sees it.
        /// </summary>
        private void StpValue_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Os.OpenHelpWebsite();
        }

        private void AlneNexWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only the concrete OrderManuallyViewModel gets MoveViewsToUpdateValues on load; any
            // other IOrderManuallyViewModel is left as it is.
            var vm = this.DataContext as OrderManuallyViewModel;
            if (vm != null)
            {
                vm.MoveViewsToUpdateValues();
            }
        }
    }
}

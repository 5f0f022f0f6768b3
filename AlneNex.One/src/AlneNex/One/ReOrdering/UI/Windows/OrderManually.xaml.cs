/*
 * Hosts the manual ordering view model, which the caller supplies through SetViewModel.
 */
using AlneNex.One.Commons.WindowControl;
using System.Diagnostics;
using AlneNex.One.ReOrdering.Core;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.ViewModels;
using AlneNex.One.Revit.Services;

namespace AlneNex.One.ReOrdering.UI.Windows
{
    public partial class OrderManually : AlneNexWindow, IOrderManually
    {
        public OrderManually()
        {
            ReOrderingManager.SetWindowOwner(this);
            ReOrderingManager.Logger.Enter();
            InitializeComponent();
            ReOrderingManager.Logger.Exit();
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
            Process.Start(new ProcessStartInfo("https://docs.example/docs/reordering-user-guide") { UseShellExecute = true });
        }

        private void AlneNexWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only the concrete OrderManuallyViewModel starts picking on load; any
            // other IOrderManuallyViewModel is left as it is.
            var vm = this.DataContext as OrderManuallyViewModel;
            if (vm != null)
            {
                vm.WindowLoaded();
            }
        }
    }
}

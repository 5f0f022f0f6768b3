/*
 * The rest of the export/import selection dialog: its confirm button, which closes it with a
 * positive result once the view model accepts the ticked parameters.
 */
using System.Windows;

namespace AlneNex.One.ParaManager.UI.Windows
{
    public partial class ExportToExcel
    {
        private void importButton_Click(object sender, RoutedEventArgs e)
        {
            if (vm.CanProceed(null))
            {
                vm.Execute();
            }
        }
    }
}

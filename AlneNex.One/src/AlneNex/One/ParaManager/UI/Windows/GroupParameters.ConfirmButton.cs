/*
 * The rest of the group assignment dialog: its confirm button, which closes it with a positive
 * result once the view model accepts the ticked parameters.
 */
using System.Windows;

namespace AlneNex.One.ParaManager.UI.Windows
{
    public partial class GroupParameters
    {
        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            if (_vm.CanProceed(null))
            {
                _vm.Execute();
            }
        }
    }
}

/*
 * Confirmation dialog for clearing a cache: each button handler sets DialogResult, which closes
 * the window when it was opened with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.SheetGen
{
    /// <summary>
    /// Interaction logic for ConfirmClearCaching.xaml
    /// </summary>
    public partial class ConfirmClearCaching : AlneNexWindow, IConfirmClearCache
    {
        public ConfirmClearCaching()
        {
            InitializeComponent();
        }

        /// <summary>
        /// false tells the caller the clearing was declined.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}

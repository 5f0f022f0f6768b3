/*
 * Modal dialog for choosing a target sheet set. Callers use it only through
 * IAddToViewSheetSetWindow, which lets them set its data context and owner and show it without
 * depending on the concrete WPF window type.
 */
using System.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.DI.Interfaces;

namespace AlneNex.One.SheetGen.UI.Windows
{
    public partial class AddToViewSheetSetWindow : AlneNexWindow, IAddToViewSheetSetWindow
    {
        object IAddToViewSheetSetWindow.DataContext
        {
            get => base.DataContext;
            set => base.DataContext = value;
        }
        Window IAddToViewSheetSetWindow.Owner
        {
            get => base.Owner;
            set => base.Owner = value;
        }
        public AddToViewSheetSetWindow()
        {
            InitializeComponent();
        }

        bool? IAddToViewSheetSetWindow.ShowDialog() => base.ShowDialog();

        /// <summary>
        /// Setting DialogResult to false makes ShowDialog return false to the caller before the
        /// window closes.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}

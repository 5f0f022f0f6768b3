/*
 * Hosts options bound to the given option view model, which becomes the data context after the
 * markup is loaded.
 */
using System.Windows.Controls;
using AlneNex.One.Commons.ViewModels;

namespace AlneNex.One.Commons.UI.UserControls
{
    /// <summary>
    /// Interaction logic for AlneNexOptionsUserControl.xaml
    /// </summary>
    public partial class AlneNexOptionsUserControl : UserControl
    {
        readonly AlneNexOptionVM optionViewModel;

        public AlneNexOptionsUserControl(AlneNexOptionVM alneNexOptionVM)
        {
            this.InitializeComponent();
            this.optionViewModel = alneNexOptionVM;
            this.DataContext = this.optionViewModel;
        }
    }
}

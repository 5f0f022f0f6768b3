/*
 * Single-table upload window: one layout serves two view models, chosen by the isFromMortaButton
 * flag. The chosen view model gets this window as a back-reference and becomes the DataContext.
 * Grid sorting goes to the shared Index sort in BaseUploadWindow.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.Morta.Interfaces;
using AlneNex.One.Morta.ViewModel;
using Support;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.Morta.UI.Windows
{
    /// <summary>
    /// Interaction logic for SingleTableUploadUI.xaml
    /// </summary>
    public partial class SingleTableUploadUI : BaseUploadWindow
    {
        internal SingleTableUploadUI(UploadContext uploadContext, IDataFactory dataFactory, bool isFromMortaButton)
        {
            this.InitializeComponent();
            Log.Logger.Write();

            SingleTableUploadViewModel viewModel;
            // A true flag selects SingleTableUploadViewModel. A false flag selects
            // ImportTableViewModel, which can be held in the same variable because it derives from
            // SingleTableUploadViewModel.
            if (isFromMortaButton)
            {
                viewModel = new SingleTableUploadViewModel(uploadContext, dataFactory);
            }
            else
            {
                viewModel = new ImportTableViewModel(uploadContext, dataFactory);
            }
            viewModel.Window = this;
            this.DataContext = viewModel;
            Log.Logger.Write();
        }

        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridColumnSort(sender, e);
        }
    }
}

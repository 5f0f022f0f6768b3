/*
 * Window for uploading several tables: it creates a MortaTableUploader from the upload context and
 * data factory, hands it this window and binds it as the DataContext. Window sizing comes from the
 * BaseUploadWindow constructor, which runs before InitializeComponent.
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
    /// Interaction logic for MultipleTableUploadUI.xaml
    /// </summary>
    public partial class MultipleTableUploadUI : BaseUploadWindow
    {
        internal MultipleTableUploadUI(UploadContext uploadContext, IDataFactory dataFactory)
        {
            this.InitializeComponent();
            Log.Logger.Write();

            MortaTableUploader viewModel = new MortaTableUploader(uploadContext, dataFactory);
            viewModel.Window = this;
            this.DataContext = viewModel;
            Log.Logger.Write();
        }


        /// <summary>
        /// Sends the grid's header clicks to the shared Index sort in BaseUploadWindow.
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridColumnSort(sender, e);
        }
    }
}

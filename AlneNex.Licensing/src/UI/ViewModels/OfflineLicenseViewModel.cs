/*
 * Holds the offline-activation screen's form data and the three commands it binds to. The DI
 * constructor starts ActivateOfflineCommand's initialization with this view model's Model on a
 * background thread and does not wait for it.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Commands;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.ViewModels
{
    public class OfflineLicenseViewModel: BaseViewModel,IOfflineLicenseViewModel
    {
        /// <summary>
        /// Created during field initialization, before the constructor body runs, so the Model
        /// handed to InitializeAsync already exists.
        /// </summary>
        private readonly OfflineLicenseModel _model = new OfflineLicenseModel();
        public OfflineLicenseViewModel()
        {

        }
        public OfflineLicenseViewModel(ICreateRequestFileCommand createRequestFileCommand,
                IActivateOfflineCommand activateOfflineCommand,IOnlineLicenseCommand onlineLicenseCommand)
        {
            CreateRequestFileCommand = createRequestFileCommand;
            ActivateOfflineCommand = activateOfflineCommand;
            // Fire-and-forget: the constructor returns at once, and any exception from
            // InitializeAsync stays inside the discarded Task.
            Task.Run(async () => await this.ActivateOfflineCommand.InitializeAsync(this.Model));
            OnlineLicenseCommand = onlineLicenseCommand;
        }
        public OfflineLicenseModel Model
        {
            get
            {
                return _model;
            }

        }

          
        public IOnlineLicenseCommand OnlineLicenseCommand { get; }
        public ICreateRequestFileCommand CreateRequestFileCommand { get; set; }
        public IActivateOfflineCommand ActivateOfflineCommand { get; set; }
        
    }
}

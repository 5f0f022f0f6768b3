/*
 * Exposes three commands for the offline licensing view: create-request-file, activate-offline and
 * online-license. It also holds an OfflineLicenseModel created together with the view model. The
 * constructor that takes the commands stores them and sets IsActive, while the parameterless
 * constructor does neither, so the command properties stay null.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.UI.Commands;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.ViewModels
{
    public class OfflineLicenseViewModel : BaseViewModel, IOfflineLicenseViewModel
    {
        private readonly OfflineLicenseModel _model = new OfflineLicenseModel();

        public OfflineLicenseViewModel()
        {
        }

        public OfflineLicenseViewModel(ICreateRequestFileCommand createRequestFileCommand,
            IActivateOfflineCommand activateOfflineCommand, IOnlineLicenseCommand onlineLicenseCommand)
        {
            CreateRequestFileCommand = createRequestFileCommand;
            ActivateOfflineCommand = activateOfflineCommand;
            IsActive = true;
            OnlineLicenseCommand = onlineLicenseCommand;
        }

        /// <inheritdoc/>

        public OfflineLicenseModel Model { get => _model; }

        /// <inheritdoc/>

        public IOnlineLicenseCommand OnlineLicenseCommand { get; }

        /// <inheritdoc/>

        public ICreateRequestFileCommand CreateRequestFileCommand { get; set; }

        /// <inheritdoc/>

        public IActivateOfflineCommand ActivateOfflineCommand { get; set; }
    }
}

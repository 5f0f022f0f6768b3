/*
 * Exposes the log-out command and a close command published as CancelTrialCommand. The constructor
 * that receives them also sets IsActive, and its configuration argument is not stored.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Commands;

namespace AlneNex.Licensing.UI.ViewModels
{
    public class SignOutViewModel : BaseViewModel, ISignOutViewModel
    {
        public SignOutViewModel()
        {
        }

        public SignOutViewModel(Configuration configuration, ILogoutCommand logOutCommand, ICloseCommand cancelTrialCommand)
        {
            LogOutCommand = logOutCommand;
            CancelTrialCommand = cancelTrialCommand;
            IsActive = true;
        }

        /// <inheritdoc/>

        public ILogoutCommand LogOutCommand { get; }

        /// <inheritdoc/>

        public ICloseCommand CancelTrialCommand { get; }
    }
}

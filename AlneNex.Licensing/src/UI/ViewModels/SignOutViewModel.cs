/*
 * Exposes the commands bound by the sign-out screen: LogOutCommand, and CancelTrialCommand, which
 * holds an ICloseCommand. The DI constructor passes the Configuration on to BaseViewModel, while
 * the parameterless one leaves both commands null.
 */
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Commands;

namespace AlneNex.Licensing.UI.ViewModels
{
    using System.Windows;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;

    public class SignOutViewModel : BaseViewModel, ISignOutViewModel
    {

        public SignOutViewModel()
        {

        }

        public SignOutViewModel(Configuration configuration, ILogoutCommand logOutCommand, ICloseCommand cancelTrialCommand) : base(configuration)
        {
            this.LogOutCommand = logOutCommand;
            this.CancelTrialCommand = cancelTrialCommand;
        }

        public ILogoutCommand LogOutCommand { get; }

        public ICloseCommand CancelTrialCommand { get; }
    }
}

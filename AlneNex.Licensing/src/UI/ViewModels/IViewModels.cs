/*
 * The view-model contracts that the main view model switches between; each names what its view
 * binds to.
 */
using System.Collections.Generic;
using AlneNex.Licensing.UI.Commands;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.ViewModels
{
    public interface ITrialViewModel
    {
        List<string> Countries { get; set; }
        TrialModel Model { get; }
        ITrialCommand TrialCommand { get; }
        IActivateTrialCommand ActivateTrialCommand { get; }
        ICancelTrialCommand CancelTrialCommand { get; }
    }

    public interface ITrialSuccessViewModel
    {
        ICancelTrialCommand CancelTrialCommand { get; }
    }

    public interface ITrialFailedViewModel
    {
        IBuyNowCommand BuyNowCommand { get; }
    }

    public interface ITrialExpiredViewModel
    {
        IBuyNowCommand BuyNowCommand { get; }
        ISupportCommand SupportCommand { get; }
    }

    public interface ITrialWarningViewModel
    {
        string DaysLeft { get; }
        IBuyNowCommand BuyNowCommand { get; }
    }

    public interface ISignOutViewModel
    {
        ILogoutCommand LogOutCommand { get; }
        ICloseCommand CancelTrialCommand { get; }
    }
}

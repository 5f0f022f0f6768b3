/*
 * Main view model contract: a read-only child view model per licensing form, plus a settable
 * current data context.
 */
using AlneNex.Licensing;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Messages;
using AlneNex.Licensing.UI.Services;
using AlneNex.Licensing.UI.Views;

using Microsoft.Extensions.DependencyInjection;

namespace AlneNex.Licensing.UI.ViewModels;

public interface IMainViewModel
{
    ILoginViewModel LoginViewModel { get; }
    ITrialViewModel TrialViewModel { get; }
    /// <summary>
    /// Typed as object, so any of the child view models above can be assigned to it.
    /// </summary>
    object CurrentDataContext { get; set; }
    ITrialSuccessViewModel TrialSuccess { get; }
    ITrialFailedViewModel TrialFailed { get; }
    ITrialExpiredViewModel TrialExpired { get; }
    ITrialWarningViewModel TrialWarningViewModel { get;  }
    ISignOutViewModel SignOutViewModel { get;  }
}

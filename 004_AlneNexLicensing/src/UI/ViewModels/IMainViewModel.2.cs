namespace AlneNex.Licensing.UI.ViewModels;

public interface IMainViewModel
{
    ILoginViewModel LoginViewModel { get; }
    ITrialViewModel TrialViewModel { get; }
    object CurrentDataContext { get; set; }
    ITrialSuccessViewModel TrialSuccess { get; }
    ITrialFailedViewModel TrialFailed { get; }
    ITrialExpiredViewModel TrialExpired { get; }
    ITrialWarningViewModel TrialWarningViewModel { get; }
    ISignOutViewModel SignOutViewModel { get; }
}

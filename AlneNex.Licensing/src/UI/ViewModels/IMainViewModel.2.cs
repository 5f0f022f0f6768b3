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

    /// <summary>The screen Startup opens the window on for signing in.</summary>
    object LoginMenuItem { get; }

    /// <summary>The screen Startup opens the window on for signing out.</summary>
    object LogOutMenuItem { get; }

    /// <summary>The screen Startup opens the window on to show the trial's remaining days.</summary>
    object TrialMenuItem { get; }

    /// <summary>Shows the screen that the given menu item names.</summary>
    void UpdateShowLoginMessage(object menuItem);
}

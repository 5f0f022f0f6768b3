/*
 * Names the login, trial, offline license and sign-out states used by the licensing UI.
 */
namespace AlneNex.Licensing.UI.Models;

public enum ModelTypes
{
    Login,
    Trial,
    OfflineLicense,
    TrialSuccess,
    TrialFailed,
    TrialExpired,
    TrialWarring,
    SignOut
}

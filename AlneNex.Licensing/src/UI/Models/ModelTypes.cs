/*
 * Lists the kinds of licensing form and notification: login, trial, offline activation, trial
 * outcomes and sign-out.
 */
namespace AlneNex.Licensing.UI.Models;

/// <summary>
/// Members take implicit values from zero in declaration order, so inserting one shifts the numbers
/// of all that follow.
/// </summary>
public enum ModelTypes
{
    /// <summary>
    /// For login in service
    /// </summary>
    Login,

    /// <summary>
    /// For get trial
    /// </summary>
    Trial,

    /// <summary>
    /// For activate offline license
    /// </summary>
    OfflineLicense,

    /// <summary>
    /// Notification successfull activation
    /// </summary>
    TrialSuccess,

    /// <summary>
    /// Notification what activation failed, and we propose to reopen form
    /// </summary>
    TrialFailed,

    /// <summary>
    /// Notification what trial expired
    /// </summary>
    TrialExpired,

    TrialWarring,

    SignOut,
}

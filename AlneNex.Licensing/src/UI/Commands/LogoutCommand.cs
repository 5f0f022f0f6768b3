/*
 * Logs the user out through the licence manager and then sends a CloseMessage through the
 * messenger. The command is enabled only while the manager reports a valid licence.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.Commands;

/// <summary>
/// Represents the "Log out" command.
/// </summary>
public class LogoutCommand : BaseCommand, ILogoutCommand
{
    private readonly ILicenseManager _licenseManager;
    private readonly IMessenger _messenger;

    public LogoutCommand(IBaseCommandHelper baseCommandHelper, ILicenseManager licenseManager, IMessenger messenger) :
        base(baseCommandHelper)
    {
        _licenseManager = licenseManager;
        _messenger = messenger;
    }

    public override async Task ExecuteCommandAsync(object? parameter)
    {
        _licenseManager.Logout();
        _messenger.Send(new CloseMessage());
    }

    /// <summary>
    /// The null-conditional chain turns a missing manager or a missing licence into false, so the
    /// command is disabled instead of throwing.
    /// </summary>
    public override bool CanExecute(object? parameter) => _licenseManager?.GetLicense()?.IsValid() ?? false;
}

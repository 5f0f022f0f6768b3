/*
 * When run, sends the bare ModelTypes.OfflineLicense value through the messenger for any listening
 * recipient to act on. CanExecute is not overridden here, so it comes from BaseCommand.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.Commands;

/// <summary>
/// Represents the "Offline License" command.
/// </summary>
public class OfflineLicenseCommand : BaseCommand, IOfflineLicenseCommand
{
    private readonly IMessenger _messenger;

    public OfflineLicenseCommand(IBaseCommandHelper baseCommandHelper, IMessenger messenger) : base(baseCommandHelper)
    {
        _messenger = messenger;
    }

    public override async Task ExecuteCommandAsync(object? parameter)
    {
        // The enum value itself is the message; the returned task is already complete.
        _messenger.Send(ModelTypes.OfflineLicense);
    }
}

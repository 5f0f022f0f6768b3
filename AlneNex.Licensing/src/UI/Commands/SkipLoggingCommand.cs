/*
 * Sends a CloseMessage through the messenger and nothing else, so skipping leaves licence state
 * untouched. CanExecute is not overridden, so it comes from BaseCommand.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.Commands;

/// <summary>
/// Represents the "Skip logging in" command.
/// </summary>
public class SkipLoggingCommand : BaseCommand, ISkipLoggingCommand
{
    private readonly IMessenger _messenger;

    public SkipLoggingCommand(IBaseCommandHelper baseCommandHelper, IMessenger messenger) : base(baseCommandHelper)
    {
        _messenger = messenger;
    }

    public override async Task ExecuteCommandAsync(object? parameter)
    {
        _messenger.Send(new CloseMessage());
    }
}

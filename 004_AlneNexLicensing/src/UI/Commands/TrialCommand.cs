/*
 * When run, sends the bare ModelTypes.Trial value through the messenger for any listening
 * recipient to act on. CanExecute is not overridden here, so it comes from BaseCommand.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.Commands;

/// <summary>
/// Represents the "Start Trial" command.
/// </summary>
public class TrialCommand : BaseCommand, ITrialCommand
{
    private readonly IMessenger _messenger;

    public TrialCommand(IBaseCommandHelper baseCommandHelper, IMessenger messenger) : base(baseCommandHelper)
    {
        _messenger = messenger;
    }

    public override async Task ExecuteCommandAsync(object? parameter)
    {
        _messenger.Send(ModelTypes.Trial);
    }
}

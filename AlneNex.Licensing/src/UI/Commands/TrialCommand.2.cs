/*
 * A trial command built on BaseCommand with the shared command helper. It stores the messenger
 * passed to its constructor in a read-only field.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Commands;

namespace AlneNex.Licensing.UI.Commands
{
    public class TrialCommand : BaseCommand, ITrialCommand
    {
        private readonly IMessenger messenger;

        public TrialCommand(IBaseCommandHelper baseCommandHelper, IMessenger messenger) : base(baseCommandHelper)
        {
            this.messenger = messenger;
        }

        public override async Task ExecuteCommandAsync(object parameter)
        {
        }

    }
}

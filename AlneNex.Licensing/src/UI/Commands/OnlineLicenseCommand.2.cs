/*
 * An online-license command built on BaseCommand with the shared command helper. It keeps the
 * messenger passed to its constructor in a read-only field.
 */
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    public class OnlineLicenseCommand : BaseCommand, IOnlineLicenseCommand
    {
        private readonly IMessenger messenger;

        public OnlineLicenseCommand(IBaseCommandHelper baseCommandHelper, IMessenger messenger) : base(baseCommandHelper)
        {
            this.messenger = messenger;
        }

        public override async Task ExecuteCommandAsync(object parameter)
        {
        }
    }
}

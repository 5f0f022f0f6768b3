/*
 * Command holding a messenger. Its ExecuteCommandAsync body is empty, so executing it completes
 * immediately and sends nothing.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    public class CancelTrialCommand : BaseCommand, ICancelTrialCommand
    {
        private readonly IMessenger _messenger;

        public CancelTrialCommand(IBaseCommandHelper baseCommandHelper, IMessenger messenger) : base(baseCommandHelper)
        {
            _messenger = messenger;
        }

        /// <inheritdoc/>

        public override async Task ExecuteCommandAsync(object parameter)
        {
        }
    }
}

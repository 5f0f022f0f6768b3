/*
 * When executed, sends a CloseMessage over the messenger to its receivers. Only the constructor
 * taking a helper and a messenger sets the fields that execution uses.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using AlneNex.Licensing.UI.Models;
using System;
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    public class CloseCommand : BaseCommand, ICloseCommand
    {
        private readonly IMessenger _messenger;

        public CloseCommand()
        {
        }

        public CloseCommand(IBaseCommandHelper baseCommandHelper, IMessenger messenger) : base(baseCommandHelper)
        {
            _messenger = messenger;
        }

        /// <inheritdoc/>

        public override async Task ExecuteCommandAsync(object parameter)
        {
            _messenger.Send<CloseMessage>(new CloseMessage());
            // Awaiting the completed task keeps the method asynchronous without any real wait.
            await Task.CompletedTask;
        }
    }
}

/*
 * Command built with the configuration, the command helper and the messenger. Its
 * ExecuteCommandAsync body is empty, so running it through the base helper completes at once
 * without using either stored field.
 */
using AlneNex.Licensing.Contracts;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;

namespace AlneNex.Licensing.UI.Commands
{
    public class BuyNowCommand : BaseCommand, IBuyNowCommand
    {
        private readonly IMessenger _messenger;
        private Configuration _configuration;

        public BuyNowCommand(Configuration configuration, IBaseCommandHelper baseCommandHelper, IMessenger messenger) : base(baseCommandHelper)
        {
            _messenger = messenger;
            _configuration = configuration;
        }

        /// <inheritdoc/>

        public override async Task ExecuteCommandAsync(object parameter)
        {
        }
    }
}

/*
 * Sends a CloseMessage through the messenger when executed, ignoring its parameter.
 */
using AlneNex.Licensing.UI.Models;
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    public class CloseCommand : BaseCommand, ICloseCommand
    {
        #region Data

        private readonly IMessenger _messenger;

        #endregion

        #region Constructor

        /// <summary>
        /// The parameterless constructor sets no messenger or helper, so only instances built with
        /// the other constructor have what ExecuteCommandAsync and ExecuteAsync use.
        /// </summary>
        public CloseCommand()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CloseCommand(IBaseCommandHelper baseCommandHelper,
                            IMessenger messenger) : base(baseCommandHelper)
        {
            _messenger = messenger;
        }

        #endregion

        #region ICloseCommand

        /// <summary>
        /// Command Execute
        /// </summary>
        /// <param name="parameter">Parameter supplied by the command</param>
        public async override Task ExecuteCommandAsync(object? parameter)
        {
            _messenger.Send(new CloseMessage());
        }

        #endregion
    }
}

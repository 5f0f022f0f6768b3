/*
 * Sends ModelTypes.Login through the messenger when executed; the parameter is ignored and no
 * license state is touched.
 */
using AlneNex.Licensing.UI.Models;
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    public class CancelTrialCommand : BaseCommand, ICancelTrialCommand
    {
        #region Data

        private readonly IMessenger _messenger;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CancelTrialCommand(IBaseCommandHelper baseCommandHelper,
                                  IMessenger messenger) : base(baseCommandHelper)
        {
            _messenger = messenger;
        }

        #endregion

        #region ICancelTrialCommand

        /// <summary>
        /// Command Execute
        /// </summary>
        /// <param name="parameter">Parameter supplied by the command</param>
        public async override Task ExecuteCommandAsync(object? parameter)
        {
            // Nothing here is awaited, so the method completes synchronously once the message is
            // sent.
            _messenger.Send(ModelTypes.Login);
        }

        #endregion
    }
}

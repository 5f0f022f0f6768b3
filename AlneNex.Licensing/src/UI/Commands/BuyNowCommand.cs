/*
 * Opens the product's upgrade page in the default browser and then sends a CloseMessage through
 * the messenger; the page address is built from the configured product name.
 */
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;
using System.Diagnostics;
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    public class BuyNowCommand : BaseCommand, IBuyNowCommand
    {
        #region Data

        private readonly IMessenger _messenger;
        private Configuration _configuration;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public BuyNowCommand(Configuration configuration,
                             IBaseCommandHelper baseCommandHelper,
                             IMessenger messenger) : base(baseCommandHelper)
        {
            _messenger = messenger;
            _configuration = configuration;
        }

        #endregion

        #region IBuyNowCommand

        /// <summary>
        /// Command Execute
        /// </summary>
        /// <param name="parameter">Parameter supplied by the command</param>
        public async override Task ExecuteCommandAsync(object? parameter)
        {
            string link = $"https://vendor.example/{_configuration.ProductName}/upgrade-to-premium";

            ProcessStartInfo? infoStart = new ProcessStartInfo();
            infoStart.FileName = link;
            // UseShellExecute lets the operating system open the URL with its registered handler;
            // without it Process.Start would try to run the URL as an executable file.
            infoStart.UseShellExecute = true;

            Process? procStart = Process.Start(infoStart);

            // The close message is sent right after the process is started, without waiting for
            // the browser.
            _messenger.Send(new CloseMessage());
        }

        #endregion
    }
}

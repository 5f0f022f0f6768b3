/*
 * A login command that enables itself only for a LoginModel that has both a username and a
 * password. It keeps the license manager, messenger and configuration given at construction.
 */
using System;
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.Language;
using AlneNex.Licensing.UI.Services;

namespace AlneNex.Licensing.UI.Commands
{
    public class LoginCommand : BaseCommand, ILoginCommand
    {
        private readonly ILicenseManager licenseManager;
        private readonly IMessenger messenger;
        private readonly Configuration configuration;

        /// <summary>
        /// Unlike the other commands here, this one also passes the logger service to BaseCommand.
        /// </summary>
        public LoginCommand(IBaseCommandHelper baseCommandHelper, ILicenseManager licenseManager, IMessenger messenger, ILoggerService logService, Configuration configuration) : base(baseCommandHelper, logService)
        {
            this.licenseManager = licenseManager;
            this.messenger = messenger;
            this.configuration = configuration;
        }

        public override bool CanExecute(object parameter)
        {
            // A null parameter disables the command. Any parameter that is not a LoginModel makes
            // the cast below throw InvalidCastException.
            if (parameter == null) return false;

            var userInput = (LoginModel)parameter;
            // Whitespace-only input counts as missing; for example, Username "user1" with Password
            // "   " returns false.
            if (string.IsNullOrWhiteSpace(userInput.Username) || string.IsNullOrWhiteSpace(userInput.Password)) return false;

            return true;
        }

        public override async Task ExecuteCommandAsync(object parameter)
        {
            
        }

        private void LoginManuallyCommandError(LoginModel userInput, Exception ex)
        {
            // Replaces any earlier ErrorMessage with the localized username-and-password prompt
            // followed by a newline.
            userInput.ErrorMessage = $"{LangDict.EnterValidUsernameAndPassword}{Environment.NewLine}";
        }
    }
}

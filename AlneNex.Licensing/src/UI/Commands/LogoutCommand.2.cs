/*
 * A logout command that is enabled only while the license manager returns a license reporting
 * itself valid.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.Commands
{
    public class LogoutCommand : BaseCommand, ILogoutCommand
    {
        private readonly ILicenseManager licenseManager;
        private readonly IMessenger messenger;
        public LogoutCommand(IBaseCommandHelper baseCommandHelper, ILicenseManager licenseManager, IMessenger messenger) : base(baseCommandHelper)
        {
            this.licenseManager = licenseManager;
            this.messenger = messenger;
        }

        public override async Task ExecuteCommandAsync(object parameter)
        {
        }

        public override bool CanExecute(object parameter)
        {
            // The null-conditional chain, compared with true, turns a missing manager, a missing
            // license or an invalid license into false.
            var license = licenseManager?.GetLicense(false);
            var hasLicenseSigned = license?.IsValid() == true;

            return hasLicenseSigned;
        }
    }
}

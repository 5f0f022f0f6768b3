/*
 * Backs the sign-in screen. Its main constructor takes the configuration and the command objects,
 * stores the commands for binding and builds the display strings once. Model holds the LoginModel
 * the view edits, such as the license key that the password control writes into it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.UI.Commands;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;
using System.Reflection;
using AlneNex.Licensing.Contracts;
using Module = System.Reflection.Module;

namespace AlneNex.Licensing.UI.ViewModels
{
    public class LoginViewModel : BaseViewModel, ILoginViewModel
    {
        private string mproductVersion;
        private string msupportedRevitVersions;
        /// <summary>
        /// Created with the instance and readonly, so Model is never null, even after the
        /// parameterless constructor, and every binding sees the same LoginModel.
        /// </summary>
        private readonly LoginModel _loginModel = new LoginModel();

        /// <summary>
        /// Leaves every command property null and the version strings unset.
        /// </summary>
        public LoginViewModel()
        {

        }

        public LoginViewModel(
            Configuration configuration,
            ILoginCommand loginCommand,
            ITrialCommand trialCommand,
            ISkipLoggingCommand skipLoggingCommand,
            IBuyNowCommand buyNowCommand,
            IOfflineLicenseCommand offlineLicenseCommand)
        {
            LoginCommand = loginCommand;
            TrialCommand = trialCommand;
            SkipLoggingCommand = skipLoggingCommand;
            BuyNowCommand = buyNowCommand;
            Title = AssemblyHelper.Title;
            // Joins the title and the version with one space, e.g. Title "A" and ProductVersion
            // "2.1" give "A 2.1".
            ProductVersion = $"{configuration.Title} {configuration.ProductVersion}";
            RevitVersion = $"{configuration.SupportedRevitVersions} {configuration.SupportedRevitVersions}";
            OfflineLicenseCommand = offlineLicenseCommand;
        }

        public string ProductVersion
        {
            get { return this.mproductVersion; }
            set { this.mproductVersion = value; }
        }

        public string RevitVersion
        {
            get { return this.msupportedRevitVersions; }
            set { this.msupportedRevitVersions = value; }
        }

        public LoginModel Model
        {
            get { return _loginModel; }
        }

        public ILoginCommand LoginCommand { get; }

        public ITrialCommand TrialCommand { get; }

        public ISkipLoggingCommand SkipLoggingCommand { get; }

        public IBuyNowCommand BuyNowCommand { get; set; }

        public IOfflineLicenseCommand OfflineLicenseCommand { get; }
    }
}

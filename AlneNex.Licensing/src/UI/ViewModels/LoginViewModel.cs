/*
 * Sign-in view model: it exposes one LoginModel that PasswordControl and SignInUserControl write
 * Password into, holds the injected commands, and builds the display strings from the configuration
 * once, in the constructor.
 */
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Commands;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.ViewModels
{
    public class LoginViewModel : BaseViewModel, ILoginViewModel
    {
        string productVersion;
        string revitVersion;
        /// <summary>
        /// Readonly, so every control writing Name reaches the same model for the view model's
        /// whole life.
        /// </summary>
        readonly LoginModel model = new LoginModel();
        
        /// <summary>
        /// Leaves every command null and Title and ProductName unset.
        /// </summary>
        public LoginViewModel()
        {
        }

        public LoginViewModel(Configuration configuration,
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
            // A fixed literal, not taken from the configuration.
            ProductVersion = "RoomFinish";
            OfflineLicenseCommand = offlineLicenseCommand;
            // Name and version joined by a space, e.g. "Tool" and "2.1" give "Tool 2.1"; Title
            // joins the host product's name and version the same way.
            ProductName = $"{configuration.ProductName} {configuration.ProductVersion}";
            Title = $"{configuration.MainProductName} {configuration.RevitVersion}";
        }

        public string ProductVersion { get => productVersion; set => productVersion = value; }

        public string RevitVersion { get => revitVersion; set => revitVersion = value; }

        public LoginModel Model => model;

        public ILoginCommand LoginCommand { get; }

        public ITrialCommand TrialCommand { get; }

        public ISkipLoggingCommand SkipLoggingCommand { get; }

        public IBuyNowCommand BuyNowCommand { get; set; }

        public IOfflineLicenseCommand OfflineLicenseCommand { get; }
    }
}

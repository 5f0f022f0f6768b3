using System;
using System.IO;
using System.Threading.Tasks;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace AlneNex.Licensing.Tests
{
    public class LicensingTests
    {
        private readonly RecordingLogger _logger = new RecordingLogger();

        [Fact]
        public void Startup_builds_a_provider_per_plugin_and_LicenseChecker_refuses_every_plugin()
        {
            var first = Plugin.Start("StartupFirst", _logger);
            var second = Plugin.Start("StartupSecond", _logger);

            Assert.NotSame(first, second);
            Assert.Equal("StartupFirst-code", first.GetRequiredService<Configuration>().ProductCode);
            Assert.NotSame(first.GetRequiredService<ILicenseManager>(), second.GetRequiredService<ILicenseManager>());

            Assert.False(LicenseChecker.IsLicenseValid("StartupFirst"));
            Assert.False(LicenseChecker.IsTrial(first));
            Assert.Equal(-1, LicenseChecker.DaysRemaining(first));
            // A plugin that was never started has no licence either.
            Assert.False(LicenseChecker.IsLicenseValid("NeverStarted"));
        }

        [Fact]
        public async Task Sign_in_is_refused_and_the_login_view_model_shows_the_refusal()
        {
            var provider = Plugin.Start("SignIn", _logger);
            var main = provider.GetRequiredService<IMainViewModel>();
            var closed = false;
            provider.GetRequiredService<IMessenger>().Register<CloseMessage>(_ => closed = true);
            var login = (LoginViewModel)main.LoginViewModel;
            login.Model.UserName = "user@example.com";
            login.Model.Password = "secret";

            Assert.True(login.LoginCommand.CanExecute(login.Model));
            await login.LoginCommand.ExecuteCommandAsync(login.Model);

            Assert.Contains("activation refused", login.Model.ErrorMessage);
            Assert.False(login.Model.IsSuccess);
            Assert.False(closed);
            Assert.Same(main.LoginViewModel, main.CurrentDataContext);
            Assert.False(LicenseChecker.IsValid(provider));
        }

        [Fact]
        public async Task A_refused_trial_request_lands_on_the_trial_failed_view()
        {
            var main = Plugin.Start("Trial", _logger).GetRequiredService<IMainViewModel>();
            var trial = main.TrialViewModel;
            trial.Model.Customer = new Customer("user@example.com") { FirstName = "Ada", LastName = "Lovelace" };

            Assert.True(trial.ActivateTrialCommand.CanExecute(trial.Model));
            await trial.ActivateTrialCommand.ExecuteCommandAsync(trial.Model);

            Assert.Same(main.TrialFailed, main.CurrentDataContext);
        }

        [Fact]
        public void An_offline_request_file_is_written_with_the_users_data()
        {
            var licenseManager = Plugin.Start("Offline", _logger).GetRequiredService<ILicenseManager>();
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".req");
            try
            {
                licenseManager.Initialize("user@example.com");
                licenseManager.CreateRequestFileCommand("secret", path);

                var request = File.ReadAllText(path);
                Assert.Contains("user@example.com", request);
                Assert.Contains("Offline-code", request);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public async Task Sign_out_clears_the_stored_licence_and_closes_the_window()
        {
            var provider = Plugin.Start("SignOut", _logger);
            var licenseFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".key");
            provider.GetRequiredService<Configuration>().LicenseFilePath = licenseFile;
            File.WriteAllText(licenseFile, "licence kept from an earlier session");
            var closed = false;
            provider.GetRequiredService<IMessenger>().Register<CloseMessage>(_ => closed = true);
            var signOut = provider.GetRequiredService<IMainViewModel>().SignOutViewModel;

            await signOut.LogOutCommand.ExecuteCommandAsync(null);

            Assert.False(File.Exists(licenseFile));
            Assert.True(closed);
        }

        [Fact]
        public async Task An_empty_user_name_is_caught_before_any_licence_call()
        {
            var main = Plugin.Start("EmptyUser", _logger).GetRequiredService<IMainViewModel>();
            var login = (LoginViewModel)main.LoginViewModel;
            login.Model.Password = "secret";
            Assert.False(login.LoginCommand.CanExecute(login.Model));

            // Past the form's check, the trial command itself stops before asking the server.
            var trial = main.TrialViewModel;
            trial.Model.Customer = new Customer(string.Empty) { FirstName = "Ada", LastName = "Lovelace" };
            await trial.ActivateTrialCommand.ExecuteCommandAsync(trial.Model);

            Assert.Contains("Empty mail address", _logger.Infos);
            Assert.Same(main.LoginViewModel, main.CurrentDataContext);
        }
    }
}

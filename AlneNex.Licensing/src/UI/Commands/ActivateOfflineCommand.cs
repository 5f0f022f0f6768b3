/*
 * Activates a license offline from a .lic file the user picks. Execution expects an
 * OfflineLicenseModel as its parameter. It records the model's UserName as the customer e-mail,
 * prompts for the file, and activates only when the license manager has no license yet. The result
 * is written back to the model, and a CloseMessage is sent on success.
 */
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.Commands
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using Microsoft.Win32;
    using System.Diagnostics.CodeAnalysis;

    using System.Runtime.CompilerServices;

    public class ActivateOfflineCommand : BaseCommand, IActivateOfflineCommand
    {
        private readonly ILicenseManager licenseManager;
        private readonly IMessenger messenger;

        public ActivateOfflineCommand(IBaseCommandHelper baseCommandHelper, ILicenseManager licenseManager,IMessenger messenger) : base(baseCommandHelper)
        {
            this.licenseManager = licenseManager;
            this.messenger=messenger;
        }

        public override async Task ExecuteCommandAsync(object? parameter)
        {
            OfflineLicenseModel model = (OfflineLicenseModel)parameter;
            try
            {
                // Cleared first so text from an earlier failed attempt does not remain.
                model.Message = string.Empty;
                this.licenseManager.Initialize(model.UserName);
                ILicense? license = this.licenseManager.GetLicense();
                string filePath = this.LicenseFilePath();
                // The file prompt comes before the license check, so a file must be picked even
                // when a license already exists. Cancelling returns with only the cleared Message
                // and the customer e-mail changed.
                if (string.IsNullOrEmpty(filePath)) return;
                if (license == null)
                {
                    license = this.licenseManager.ActivateOffline(filePath);
                }
                // With an existing license, activation is skipped and IsSuccess becomes true at
                // once; a null result from ActivateOffline sets it false and sends nothing.
                model.IsSuccess = license != null;
                model.License = license;
                if (model.IsSuccess)
                {
                    this.messenger.Send(new CloseMessage());
                }

               
            }
            catch (Exception ex)
            {
                // Stores the full exception text for display, then rethrows so the caller still
                // sees the failure.
                model.Message = ex.ToString();
                throw;
            }
        }

        /// <summary>
        /// The offline form starts empty, so there is nothing to prepare.
        /// </summary>
        public Task InitializeAsync(OfflineLicenseModel model) => Task.CompletedTask;

        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog closes without a choice;
        /// only a true result from ShowDialog counts as acceptance. CheckFileExists makes the
        /// dialog refuse names of files that do not exist.
        /// </summary>
        private string LicenseFilePath()
        {   
            string filePath= string.Empty;
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "License Files (*.lic)|*.lic",
                DefaultExt = "lic",
                CheckFileExists = true
            };
            bool? result = dialog.ShowDialog();
            if (result==true)  
            {
                filePath = dialog.FileName;
            }
            return filePath;
        }
    }
}

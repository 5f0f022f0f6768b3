/*
 * Asks the user for a .req path in a save dialog, then awaits the license manager's
 * CreateRequestFile with that path.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Win32;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.Language;
using AlneNex.Licensing.UI.Commands;

namespace AlneNex.Licensing.UI.Commands
{
    public class CreateRequestFileCommand : BaseCommand, ICreateRequestFileCommand
    {
        private readonly ILicenseManager licenseManager;
        public CreateRequestFileCommand(IBaseCommandHelper baseCommandHelper, ILicenseManager licenseManager, IMessenger messenger) : base(baseCommandHelper)
        {
            this.licenseManager = licenseManager;
        }

        public override async Task ExecuteCommandAsync(object parameter)
        {
            // If the user cancels, the path is an empty string, and it is still passed on.
            var filepath = GetSaveFilepath();
            await licenseManager.CreateRequestFile(filepath);
        }

        private string GetSaveFilepath()
        {
            string fileName = string.Empty;
            // The filter shows the localized RequestFile label with *.req. DefaultExt appends .req
            // when the user types no extension, and OverwritePrompt asks before replacing an
            // existing file.
            var saveFileDialog = new SaveFileDialog()
            {
                Filter = LangDict.RequestFile + " (*.req)|*.req",
                DefaultExt = "req",
                OverwritePrompt = true
            };

            // ShowDialog returns bool?, so comparing with true treats both false and null as a
            // cancel.
            if (saveFileDialog.ShowDialog() == true)
            {
                fileName = saveFileDialog.FileName;
            }

            return fileName;
        }
    }
}

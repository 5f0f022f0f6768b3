/*
 * Lets the user pick a license file in a file dialog and passes its path to the license manager
 * for offline activation. ExecuteCommandAsync runs SelectLicenseFile, awaits ActivateOfflineAsync,
 * then reads IsLicensed, and only when that reports true does it send a CloseMessage over the
 * messenger to its receivers.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;
using Microsoft.Win32;
using System;
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    /// <summary>
    /// Defines the <see cref="ActivateOfflineCommand" />
    /// </summary>
    public class ActivateOfflineCommand : BaseCommand, IActivateOfflineCommand
    {
        private readonly ILicenseManager _licenseManager;
        private readonly IMessenger _messenger;

        public ActivateOfflineCommand(IBaseCommandHelper baseCommandHelper, ILicenseManager licenseManager, IMessenger messenger)
            : base(baseCommandHelper)
        {
            _licenseManager = licenseManager;
            _messenger = messenger;
        }

        /// <summary>
        /// The ExecuteCommandAsync
        /// </summary>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <returns>The <see cref="Task"/></returns>
        public override async Task ExecuteCommandAsync(object parameter)
        {
            // If the dialog is cancelled, SelectLicenseFile returns string.Empty, and that empty
            // path is still passed to ActivateOfflineAsync.
            string path = SelectLicenseFile();
            await _licenseManager.ActivateOfflineAsync(path);

            if (_licenseManager.IsLicensed)
            {
                _messenger.Send<CloseMessage>(new CloseMessage());
            }
        }
        private string SelectLicenseFile()
        {
            string Path = string.Empty;
            // The filter lists only .lic files, labelled with the localized resource text; several
            // files may be selected, but only FileName, the first selection, is returned.
            OpenFileDialog fileDialog = new()
            {
                Filter = UI.Properties.Resources.FilterMessage + " (*.lic)|*.lic",
                DefaultExt = "lic",
                Multiselect = true
            };

            bool? fileSelected = fileDialog.ShowDialog();
            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null as no selection.
            if (fileSelected == true)
            {
                Path = fileDialog.FileName;
            }

            return Path;
        }

    }
}

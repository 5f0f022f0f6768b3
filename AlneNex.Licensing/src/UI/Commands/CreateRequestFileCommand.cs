/*
 * Creates an offline license request file for a user who has no valid license. ExecuteCommandAsync
 * checks the OfflineLicenseModel for a user name and password, initializes the license manager
 * with the user name, asks the user where to save a .req file, and passes the password and chosen
 * path to the manager only if the current license is missing or invalid. Validation failures are
 * reported through the model's ErrorMessage rather than by throwing.
 */
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.Language;
using AlneNex.Licensing.UI.Models;
using Microsoft.Win32;
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    public class CreateRequestFileCommand : BaseCommand, ICreateRequestFileCommand
    {
        #region Data

        private readonly ILicenseManager _licenseManager;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CreateRequestFileCommand(IBaseCommandHelper baseCommandHelper,
                                        ILicenseManager licenseManager,
                                        IMessenger messenger) : base(baseCommandHelper)
        {
            _licenseManager = licenseManager;
        }

        #endregion

        #region ICreateRequestFileCommand

        /// <summary>
        /// Command Execute
        /// </summary>
        /// <param name="parameter">Parameter supplied by the command</param>
        public async override Task ExecuteCommandAsync(object? parameter)
        {
            OfflineLicenseModel? model = (OfflineLicenseModel?)parameter;

            // Clearing the message first keeps an error from an earlier attempt from staying on
            // screen after a valid retry.
            model.ErrorMessage = string.Empty;

            // The user name must contain a non-whitespace character, but the password is only
            // checked for null or empty, so a password made only of spaces passes.
            if (string.IsNullOrWhiteSpace(model.UserName) ||
               string.IsNullOrEmpty(model.Password))
            {
                model.ErrorMessage = LangDictCommon.EnterValidUsernameAndPassword;

                return;
            }

            _licenseManager.Initialize(model.UserName);

            ILicense license = _licenseManager.GetLicense();

            // The save dialog is shown before the license check, so it appears even when a valid
            // license means no file is written; a cancelled dialog yields an empty file name,
            // which is still passed on.
            string fileName = this.GetFileName();

            // A null license compares as not true, so it is treated the same as an invalid one.
            if (license?.IsValid() != true)
            {
                _licenseManager.CreateRequestFileCommand(model.Password,
                                                         fileName);
            }
        }

        private string GetFileName()
        {
            string fileName = string.Empty;

            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                Filter = LangDictCommon.RequestFile + " (*.req)|*.req",
                DefaultExt = "req",
                AddExtension = true,
            };

            bool? isSuccess = saveFileDialog.ShowDialog();

            if (isSuccess == true)
            {
                fileName = saveFileDialog.FileName;
            }

            return fileName;
        }

        #endregion
    }
}

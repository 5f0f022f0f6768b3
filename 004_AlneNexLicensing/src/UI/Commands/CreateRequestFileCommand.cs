using AlneNex.Licensing.Contracts;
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

            model.ErrorMessage = string.Empty;

            if (string.IsNullOrWhiteSpace(model.LicenseKey) ||
               string.IsNullOrEmpty(model.LicenseId))
            {
                model.ErrorMessage = LicenseCore.Instance.GetString("EnterLicenseKey");

                return;
            }

            _licenseManager.ResetSettings(model.LicenseId);

            ILicense license = _licenseManager.GetLicense();

            string fileName = this.GetFileName();

            if (!license.IsPremium())
            {
                _licenseManager.WriteOfflineRequestFile(model.LicenseKey,
                                                        fileName);
            }
        }

        private string GetFileName()
        {
            string fileName = string.Empty;

            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                Filter = LicenseCore.Instance.GetString("Request") + " (*.req)|*.req",
                DefaultExt = "req",
                AddExtension = true,
            };

            bool? isSuccess = saveFileDialog.ShowDialog();

            if (isSuccess == true)
            {
                fileName = saveFileDialog.SafeFileName;
            }

            return fileName;
        }

        #endregion
    }
}

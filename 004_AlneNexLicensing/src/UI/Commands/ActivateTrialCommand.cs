using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;
using LicenseSpring;
using System;
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    public class ActivateTrialCommand : BaseCommand, IActivateTrialCommand
    {
        #region Data

        private readonly ILicenseManager _licenseManager;
        private readonly IMessenger _messenger;

        #endregion

        #region Constructor

        public ActivateTrialCommand(IBaseCommandHelper baseCommandHelper,
                                    ILicenseManager licenseManager,
                                    IMessenger messenger,
                                    ILoggerService logService)
            : base(baseCommandHelper,
                   logService)
        {
            _licenseManager = licenseManager;
            _messenger = messenger;
        }

        #endregion

        #region Overrides

        public override bool CanExecute(object? parameter)
        {
            if (parameter == null)
            {
                return false;
            }

            TrialModel? model = (TrialModel?)parameter;

            if (model == null)
            {
                return false;
            }

            Customer? customer = model.Customer;

            if (customer == null)
            {
                return false;
            }

            if (customer.IsAnonymous() ||
                customer.IsEmptyNameAndSurname())
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(model.Customer.Email))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Command

        public override async Task ExecuteCommandAsync(object? parameter)
        {
            _logService.LogDebug();

            try
            {
                TrialModel? model = (TrialModel?)parameter;

                if (string.IsNullOrEmpty(model.Customer.Email))
                {
                    // We should never end up here

                    _logService.LogError("Empty mail address");
                }
                else
                {
                    _licenseManager.ResetSettings(model.Customer.Email);

                    ILicenseId number = _licenseManager.GetTrialLicense(model.Customer);

                    model.Password = number.Password;

                    this._logService.LogError($"Trial Requesting mail: {model.Customer.Email}");
                    this._logService.LogError($"Trial returned for: {number.LicenseId}");

                    if (model.Customer.Email == number.LicenseId)
                    {
                        this._logService.LogError($"The trial has already been used on this machine.");
                    }

                    if (string.IsNullOrWhiteSpace(number.Password))
                    {
                        this._logService.LogError($"Password is empty");
                    }

                    if (!string.IsNullOrWhiteSpace(model.Password) &&
                        String.Equals(model.Customer.Email, number.LicenseId))
                    {
                        _messenger.Send(ModelTypes.TrialSuccess);
                    }
                    else
                    {
                        _messenger.Send(ModelTypes.TrialFailed);
                    }
                }
            }
            catch (Exception exp)
            {
                _logService.LogError(exp);
            }

            _logService.LogDebug();
        }

        #endregion
    }
}

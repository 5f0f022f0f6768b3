/*
 * Requests a trial license for the customer entered in a TrialModel and tells the rest of the UI
 * whether the trial succeeded. CanExecute enables the command only when the model has a customer
 * with a first name, last name and email. ExecuteCommandAsync initializes the license manager with
 * that email, asks it to activate a trial and compares the returned user with the email. The
 * result goes out as a TrialSuccess or TrialFailed message through the messenger, and any
 * exception is logged rather than passed to the caller.
 */
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;
using LicenseSpring;
using Customer = AlneNex.Licensing.Contracts.Customer;
using ILicenseManager = AlneNex.Licensing.Contracts.ILicenseManager;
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

        /// <summary>
        /// Returns false for a null parameter, a missing customer, or a blank first name, last name
        /// or email; whitespace-only values count as blank, so a first name of "  " disables the
        /// command.
        /// </summary>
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

            if (string.IsNullOrWhiteSpace(customer.FirstName) ||
                string.IsNullOrWhiteSpace(customer.LastName))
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

        /// <summary>
        /// Expects the parameter to be a TrialModel with a customer, as CanExecute requires,
        /// because the model and its customer are used here without null checks.
        /// </summary>
        public override async Task ExecuteCommandAsync(object? parameter)
        {
            _logService.Enter();

            try
            {
                TrialModel? model = (TrialModel?)parameter;

                if (string.IsNullOrEmpty(model.Customer.Email))
                {
                    // We should never end up here

                    _logService.Info("Empty mail address");
                }
                else
                {
                    // The manager is initialized with the email before ActivateTrial is called, so
                    // the trial request is made for that address.
                    _licenseManager.Initialize(model.Customer.Email);

                    ILicenseId number = _licenseManager.ActivateTrial(model.Customer);

                    string password = number.Password;

                    this._logService.Info($"Trial Requesting mail: {model.Customer.Email}");
                    this._logService.Info($"Trial returned for: {number.User}");

                    // An equal email and returned user is logged as a trial already used on this
                    // machine, yet the same equality is also part of the success test below.
                    if (model.Customer.Email == number.User)
                    {
                        this._logService.Info($"The trial has already been used on this machine.");
                    }

                    if (string.IsNullOrWhiteSpace(number.Password))
                    {
                        this._logService.Info($"Password is empty");
                    }

                    if (!string.IsNullOrWhiteSpace(password) &&
                        String.Equals(model.Customer.Email, number.User))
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
                // When an exception is caught, neither TrialSuccess nor TrialFailed is sent; the
                // error is only logged.
                _logService.Error(exp);
            }

            _logService.Exit();
        }

        #endregion
    }
}

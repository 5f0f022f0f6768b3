/*
 * Starts a trial licence for the customer data entered in a TrialModel. CanExecute enables the
 * command only when the parameter is a TrialModel whose Customer has a non-empty given name,
 * surname, email, phone and country. ExecuteCommandAsync then asks the license manager to activate
 * the trial, writes the outcome into the model's IsSuccess and Message, and sends a CloseMessage
 * on success. Exceptions from activation are caught and turned into the model's message instead of
 * propagating.
 */
using CommunityToolkit.Mvvm.Messaging;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;
using System;
using System.Threading.Tasks;

namespace AlneNex.Licensing.UI.Commands
{
    public class ActivateTrialCommand : BaseCommand, IActivateTrialCommand
    {
        private readonly ILicenseManager _licenseManager;
        private readonly IMessenger _messenger;

        public ActivateTrialCommand(IBaseCommandHelper baseCommandHelper, ILicenseManager licenseManager, IMessenger messenger, ILoggerService logService)
            : base(baseCommandHelper, logService)
        {
            _licenseManager = licenseManager;
            _messenger = messenger;
        }

        /// <inheritdoc/>

        public override bool CanExecute(object parameter)
        {
            // A null parameter is rejected before the "as" cast, which would also yield null.
            if (parameter is null)
            {
                return false;
            }

            TrialModel TrialModel = parameter as TrialModel;
            if (TrialModel is null)
            {
                return false;
            }

            Customer Customer = TrialModel.Customer;
            if (Customer is null)
            {
                return false;
            }
            // Each required field is checked with IsNullOrEmpty, so a field holding only spaces
            // still counts as filled.
            if ((string.IsNullOrEmpty(Customer.GivenName)) || (string.IsNullOrEmpty(Customer.Surname)))
            {
                return false;
            }
            if ((string.IsNullOrEmpty(Customer.Email)) || (string.IsNullOrEmpty(Customer.Phone)))
            {
                return false;
            }
            return !(string.IsNullOrEmpty(Customer.Country));
        }

        /// <inheritdoc/>

        public override async Task ExecuteCommandAsync(object parameter)
        {
            // The direct cast throws for a parameter that is not a TrialModel; it relies on
            // CanExecute having checked the parameter first.
            TrialModel TrialModel = (TrialModel)parameter;
            _logService.Info(UI.Properties.Resources.TrialInProgressMessage);

            try
            {
                await _licenseManager.ActivateTrialAsync(TrialModel.Customer);

                // Activation can finish without throwing and still leave IsLicensed false; that
                // case gets the problem message and the window is not closed.
                if (_licenseManager.IsLicensed)
                {
                    TrialModel.IsSuccess = true;
                    TrialModel.Message = UI.Properties.Resources.TrialSucessMesssage;
                    _messenger.Send<CloseMessage>(new CloseMessage());
                }
                else
                {
                    TrialModel.IsSuccess = false;
                    TrialModel.Message = UI.Properties.Resources.TrialProblemMessage;
                }
            }
            catch (Exception e)
            {
                TrialModel.Message = $"{e.Message}";
                TrialModel.IsSuccess = false;
            }
        }

    }
}

/*
 * Logs a user in with a user name and password, activating a license when the stored one is not
 * valid, and routes the outcome to the UI. CanExecute requires a non-blank user name and password.
 * ExecuteCommandAsync initializes the license manager with the user name, reuses a valid license
 * or activates one with the password, and records the success flag and the license on the
 * LoginModel. A valid result sends a CloseMessage and anything else sends TrialExpired, while the
 * catch blocks turn license errors into either an error text on the model or a TrialExpired
 * message.
 */
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;
using LicenseSpring;
using Configuration = AlneNex.Licensing.Contracts.Configuration;
using ILicense = AlneNex.Licensing.Contracts.ILicense;
using ILicenseManager = AlneNex.Licensing.Contracts.ILicenseManager;
using System;
using System.Threading.Tasks;
using AlneNex.Licensing.Language;

namespace AlneNex.Licensing.UI.Commands
{
    public class LoginCommand : BaseCommand, ILoginCommand
    {
        #region Data

        private readonly ILicenseManager _licenseManager;
        private readonly IMessenger _messenger;
        private readonly Configuration _configuration;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public LoginCommand(IBaseCommandHelper baseCommandHelper,
                            ILicenseManager licenseManager,
                            IMessenger messenger,
                            ILoggerService logService,
                            Configuration configuration) : base(baseCommandHelper,
                                                                logService)
        {
            _licenseManager = licenseManager;
            _messenger = messenger;
            _configuration = configuration;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns true only for a non-null parameter whose user name and password both contain a
        /// non-whitespace character.
        /// </summary>
        public override bool CanExecute(object? parameter)
        {
            if (parameter == null)
            {
                return false;
            }

            LoginModel? model = (LoginModel?)parameter;

            if (!string.IsNullOrWhiteSpace(model.UserName))
            {
                return !string.IsNullOrWhiteSpace(model.Password);
            }

            return false;
        }

        #endregion

        #region ILoginCommand

        /// <summary>
        /// Command Execute
        /// </summary>
        /// <param name="parameter">Parameter supplied by the command</param>
        public async override Task ExecuteCommandAsync(object? parameter)
        {
            _logService.Enter();

            LoginModel? model = (LoginModel?)parameter;

            // Cleared before the attempt so that only the current outcome's error text is shown.
            model.ErrorMessage = string.Empty;

            try
            {
                // The second test alone covers the first, since IsNullOrWhiteSpace is also true
                // for null and empty strings.
                if (!string.IsNullOrEmpty(model.Password) &&
                    !string.IsNullOrWhiteSpace(model.Password))
                {
                    if (!string.IsNullOrEmpty(model.UserName))
                    {
                        _licenseManager.Initialize(model.UserName);

                        ILicense license = _licenseManager.GetLicense();

                        // An existing valid license is reused, so no activation call is made and
                        // the password is not used in that case.
                        if (license?.IsValid() != true)
                        {
                            license = _licenseManager.ActivateLicense(model.Password);
                        }

                        // IsSuccess is false when activation returns null or a license that is not
                        // valid.
                        model.IsSuccess = license?.IsValid() == true;

                        model.License = license;
                    }
                }

                // When the checks above skip the activation block, IsSuccess keeps whatever value
                // the model already held.
                if (model.IsSuccess)
                {
                    _messenger.Send(new CloseMessage());
                }
                else
                {
                    // Any unsuccessful login that did not throw is reported as TrialExpired rather
                    // than as an error text.
                    _messenger.Send(ModelTypes.TrialExpired);
                }
            }
            catch (LicenseNotFoundException lnfe)
            {
                // Formats the product name into the localized not-valid text; no messenger message
                // is sent, only the model's error text changes.
                model.ErrorMessage = string.Format(LangDictCommon.LicenseIsNotValidFor, _configuration.ProductName);
                this._logService.Error(lnfe);
            }
            catch (TrialLicenseExpiredException tlee)
            {
                // An expired trial and an expired license are handled the same way: the error is
                // logged and TrialExpired is sent, with no error text on the model.
                this._logService.Error(tlee);
                _messenger.Send(ModelTypes.TrialExpired);
            }
            catch (LicenseExpiredException le)
            {
                this._logService.Error(le);
                _messenger.Send(ModelTypes.TrialExpired);
            }
            catch (LicenseActivationException lae)
            {
                // The activation error code decides the text: the two maximum-activation codes get
                // the localized MaxActivationWarning through ResetTrialMessage, and any other code
                // shows the exception's own message.
                if (Equals(lae.ErrorCode,
                           "license_user_activated_max_times") ||
                    Equals(lae.ErrorCode,
                           "license_activated_max_times"))
                {
                    ResetTrialMessage(model,
                                      lae);
                }
                else
                {
                    model.ErrorMessage = lae.Message;
                }
                this._logService.Error(lae);
            }
            catch (Exception exp)
            {
                // For any other exception the message itself is compared with the same two codes,
                // so an exception whose message is exactly one of them also gets the
                // maximum-activation warning.
                if (Equals(exp.Message,
                          "license_user_activated_max_times") ||
                    Equals(exp.Message,
                          "license_activated_max_times"))
                {
                    ResetTrialMessage(model,
                                      exp);
                }
                else
                {
                    model.ErrorMessage = exp.Message;
                }
                this._logService.Error(exp);
            }

            // Every catch falls through to here, so Exit is logged after both successful and
            // handled failing attempts.
            _logService.Exit();
        }


        private void ResetTrialMessage(LoginModel model,
                                       Exception exp)
        {
            model.ErrorMessage = LangDictCommon.MaxActivationWarning;
        }

        #endregion
    }
}

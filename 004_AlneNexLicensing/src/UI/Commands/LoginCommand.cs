using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;
using LicenseSpring;
using System;
using System.Threading.Tasks;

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

        public override bool CanExecute(object? parameter)
        {
            if (parameter == null)
            {
                return false;
            }

            LoginModel? model = (LoginModel?)parameter;

            if (!string.IsNullOrWhiteSpace(model.LicenseKey))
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
            _logService.LogDebug();

            LoginModel? model = (LoginModel?)parameter;

            model.ErrorMessage = string.Empty;

            try
            {
                if (!string.IsNullOrEmpty(model.Password) &&
                    !string.IsNullOrWhiteSpace(model.Password))
                {
                    if (!string.IsNullOrEmpty(model.LicenseKey))
                    {
                        _licenseManager.ResetSettings(model.LicenseKey);

                        ILicense license = _licenseManager.GetLicense();

                        if (!license.IsPremium())
                        {
                            license = _licenseManager.GetTrialLicense(model.Password);
                        }

                        model.IsTrialUsingPremiumKey = license.IsPremium();

                        model.Load(license);
                    }
                }

                if (model.HasOnlyMessage())
                {
                    _messenger.Send(CloseMessage.Instance);
                }
                else
                {
                    _messenger.Send(ModelTypes.TrialExpired);
                }
            }
            catch (LicenseNotFoundException lnfe)
            {
                model.ErrorMessage = $"{string.Format(LicenseCore.Instance.GetString("NoLicenseFound"), _configuration.Name)}{LicenseCore.Instance.GetString("PleaseEnterAnotherLicenseKey")}";
                this._logService.LogError(lnfe);
            }
            catch (TrialLicenseExpiredException tlee)
            {
                this._logService.LogError(tlee);
                _messenger.Send(ModelTypes.TrialExpired);
            }
            catch (LicenseExpiredException le)
            {
                this._logService.LogError(le);
                _messenger.Send(ModelTypes.TrialExpired);
            }
            catch (LicenseActivationException lae)
            {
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
                    model.ErrorMessage = lae.GetMessage();
                }
                this._logService.LogError(lae);
            }
            catch (Exception exp)
            {
                if (Equals(exp.GetMessage(),
                          "license_user_activated_max_times") ||
                    Equals(exp.GetMessage(),
                          "license_activated_max_times"))
                {
                    ResetTrialMessage(model,
                                      exp);
                }
                else
                {
                    model.ErrorMessage = exp.GetMessage();
                }
                this._logService.LogError(exp);
            }

            _logService.LogDebug();
        }


        private void ResetTrialMessage(LoginModel model,
                                       Exception exp)
        {
            model.ErrorMessage = $"{LicenseCore.Instance.GetString("TrialHasExhausted")}{LicenseCore.Instance.GetString("PleaseEnterAnotherLicenseKey")}";
        }

        #endregion
    }
}

/*
 * The plugin's licence manager (registered by Startup): it drives the licensing SDK for one product
 * with the plugin's Configuration. Initialize sets the licence user (by default the one named in
 * the configured environment variable) and the product code, and reads the local licence. Every
 * licence the SDK hands out is kept in the shared ILicense adapter, so the view models see it too.
 * GetLicense returns null while there is no licence at all.
 */
using System;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.Internal;
using AlneNex.Licensing.Language;
using AlneNex.Licensing.UI.Services;

namespace AlneNex.Licensing;

public class LicenseManager : ILicenseManager
{
    private readonly Configuration _configuration;
    private readonly ILicense _license;
    private readonly ILicenseService _licenseService;
    private readonly ILoggerService _logger;
    private readonly global::LicenseSpring.ILicenseManager _manager = global::LicenseSpring.LicenseManager.GetInstance();
    private string _userName;
    private bool _isInitialized;

    public LicenseManager(Configuration configuration, ILicense license, ILicenseService licenseService, ILoggerService logger)
    {
        _configuration = configuration;
        _license = license;
        _licenseService = licenseService;
        _logger = logger;
    }

    public void Initialize(string? userName = null)
    {
        _logger.Enter();
        _userName = userName ?? Environment.GetEnvironmentVariable(_configuration.LicenseUserEnvironmentVariable);
        var productCode = _licenseService.GetProductCode(_userName, _configuration.ProductName)
            ?? throw new LicenseException(string.Format(LangDictCommon.ProductCodeNotFound, _userName, _configuration.ProductName));
        var options = new global::LicenseSpring.ExtendedOptions { LicenseFilePath = _configuration.LicenseFilePath };
        _manager.Initialize(new global::LicenseSpring.Configuration(_configuration.ApiKey, _configuration.SharedKey,
            productCode, _configuration.ProductName, _configuration.ProductVersion, options));
        _isInitialized = true;
        _license.SetExternalLicense(_manager.CurrentLicense());
        _logger.Exit();
    }

    public bool GetLicenseIsValid() => GetLicense()?.IsValid() == true;

    public ILicense? GetLicense()
    {
        if (!_isInitialized)
        {
            Initialize();
        }

        return _license.GetExternalLicense() is null ? null : _license;
    }

    public object? GetExternalLicense() => _license.GetExternalLicense();

    public ILicense ActivateLicense(string password)
    {
        var license = _manager.ActivateLicense(global::LicenseSpring.LicenseID.FromUser(_userName, password));
        _license.SetExternalLicense(license);
        return GetLicense();
    }

    public ILicense ActivateOffline(string pathLicense)
    {
        _license.SetExternalLicense(_manager.ActivateLicenseOffline(pathLicense));
        return GetLicense();
    }

    /// <summary>Signs in again with the licence kept on this machine.</summary>
    public ILicense Login() => LocalCheck();

    /// <summary>Forgets the user and deletes the licence kept on this machine.</summary>
    public void Logout()
    {
        _logger.Enter();
        // The SDK serves one product at a time: point it at this plugin's before clearing.
        Initialize(_userName);
        _manager.ClearLocalStorage();
        _license.SetExternalLicense(null);
        _userName = null;
        _isInitialized = false;
        _logger.Exit();
    }

    public ILicense ActivateTrial()
    {
        var licenseId = ActivateTrial(new Customer(_userName));
        return ActivateLicense(licenseId.Password);
    }

    public ILicenseId ActivateTrial(Customer customer)
    {
        var trialCustomer = new global::LicenseSpring.Customer(customer.Email)
        {
            FirstName = customer.FirstName,
            LastName = customer.LastName,
            CompanyName = customer.Company,
            Phone = customer.Phone,
        };
        return new LicenseIdAdapter(_manager.GetTrialLicense(trialCustomer));
    }

    /// <summary>Reads the licence kept on this machine again.</summary>
    public ILicense LocalCheck()
    {
        Initialize(_userName);
        return GetLicense();
    }

    public void CreateRequestFileCommand(string password, string pathRequest)
    {
        _manager.GetOfflineActivationFile(global::LicenseSpring.LicenseID.FromUser(_userName, password), pathRequest);
    }
}

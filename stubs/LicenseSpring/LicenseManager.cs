// Stand-in for the LicenseSpring licensing SDK (licence server). It keeps the local side real
// (configuration, the local licence storage, the offline request file) and always refuses what
// only the server can grant: no licence, trial, activation or offline activation ever succeeds.
using System;
using System.IO;
using System.Text.Json;

namespace LicenseSpring
{
    public class ExtendedOptions
    {
        /// <summary>Where the local licence file is kept; empty means the default folder.</summary>
        public string LicenseFilePath { get; set; }
    }

    public class Configuration
    {
        public Configuration(string apiKey, string sharedKey, string productCode, string appName, string appVersion,
            ExtendedOptions extendedOptions = null)
        {
            ApiKey = apiKey;
            SharedKey = sharedKey;
            ProductCode = productCode;
            AppName = appName;
            AppVersion = appVersion;
            ExtendedOptions = extendedOptions ?? new ExtendedOptions();
        }

        public string ApiKey { get; }
        public string SharedKey { get; }
        public string ProductCode { get; }
        public string AppName { get; }
        public string AppVersion { get; }
        public ExtendedOptions ExtendedOptions { get; }
    }

    public interface ILicenseManager
    {
        void Initialize(Configuration configuration);
        ILicense CurrentLicense();
        ILicense ActivateLicense(LicenseID licenseId);
        ILicense ActivateLicenseOffline(string path);
        LicenseID GetTrialLicense(Customer customer);
        string GetOfflineActivationFile(LicenseID licenseId, string path);
        void ClearLocalStorage();
    }

    public class LicenseManager : ILicenseManager
    {
        private static readonly LicenseManager _instance = new LicenseManager();
        private Configuration _configuration;

        private LicenseManager()
        {
        }

        public static ILicenseManager GetInstance() => _instance;

        public void Initialize(Configuration configuration)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        /// <summary>The stand-in verifies no local licence, so there is never a current one.</summary>
        public ILicense CurrentLicense() => null;

        public ILicense ActivateLicense(LicenseID licenseId) =>
            throw new LicenseActivationException("The licence server is not available: activation refused.", "activation_refused");

        public ILicense ActivateLicenseOffline(string path) =>
            throw new LicenseActivationException("The offline licence could not be verified: activation refused.", "activation_refused");

        /// <summary>No trial is issued: the licence id comes back without a password.</summary>
        public LicenseID GetTrialLicense(Customer customer) => LicenseID.FromUser(customer?.Email, string.Empty);

        /// <summary>Writes the offline activation request for the licence id to the given file.</summary>
        public string GetOfflineActivationFile(LicenseID licenseId, string path)
        {
            var request = new
            {
                request = "activation",
                user = licenseId.User,
                key = licenseId.Key,
                product = Current.ProductCode,
                app = Current.AppName,
                app_version = Current.AppVersion,
                hardware_id = Environment.MachineName,
                date = DateTime.UtcNow.ToString("o"),
            };
            File.WriteAllText(path, JsonSerializer.Serialize(request));
            return path;
        }

        /// <summary>Deletes the local licence file.</summary>
        public void ClearLocalStorage()
        {
            var file = LocalLicenseFile();
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }

        private Configuration Current => _configuration ?? throw new InvalidOperationException("The licence manager is not initialized.");

        private string LocalLicenseFile()
        {
            var path = Current.ExtendedOptions.LicenseFilePath;
            return string.IsNullOrEmpty(path)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LicenseSpring", Current.ProductCode ?? string.Empty, "License.key")
                : path;
        }
    }
}

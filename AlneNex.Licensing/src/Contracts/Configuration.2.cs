/*
 * Holds the settings that licensing calls draw on: service keys, product identity, host details
 * and two flags. Property initializers run before either constructor body, so each constructor
 * overrides only the values it takes. Every other property keeps its default or stays null. The
 * two-argument form keeps the default keys and environment-variable name, while the five-argument
 * form replaces them but leaves ProductCode unset. Keys, product name and environment-variable
 * name are internal, so only code in this assembly can read or change them after construction.
 */
namespace AlneNex.Licensing.Contracts
{
    /// <summary>
    /// Represents the LicenseSpring configuration.
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Sets the default configuration values.
        /// </summary>
        /// <param name="productName">
        /// The product name.
        /// </param>
        /// <param name="productCode">
        /// The product code.
        /// </param>
        public Configuration(string productName, string productCode)
        {
            // Only product name and code are set here. ApiKey, SharedKey,
            // LicenseUserEnvironmentVariable, MainProductName and both flags keep their
            // initializer values, and ProductVersion, LicenseFilePath, RevitVersion and the host
            // fields stay null.
            ProductName = productName;
            ProductCode = productCode;
        }

        /// <summary>
        /// Sets the configuration values.
        /// </summary>
        /// <param name="apiKey">
        /// The API key.
        /// </param>
        /// <param name="sharedKey">
        /// The shared key.
        /// </param>
        /// <param name="licenseUserEnvironmentVariable">
        /// The license user environment variable.
        /// </param>
        /// <param name="productName">
        /// The product name.
        /// </param>
        /// <param name="licenseFilePath">
        /// The api license file path.
        /// </param>
        public Configuration(string apiKey, string sharedKey, string licenseUserEnvironmentVariable, string productName, string licenseFilePath)
        {
            // These assignments replace the initializer values for the keys and the
            // environment-variable name. ProductCode, ProductVersion, RevitVersion and the host
            // fields stay null, while MainProductName and both flags keep their defaults.
            ApiKey = apiKey;
            SharedKey = sharedKey;
            ProductName = productName;
            LicenseFilePath = licenseFilePath;
            // The environment-variable name is the third parameter but is assigned last, so
            // callers must still pass it in third place, before the product name.
            LicenseUserEnvironmentVariable = licenseUserEnvironmentVariable;
        }

        /// <summary>
        /// Gets or sets the API key.
        /// </summary>
        internal string ApiKey { get; set; } = "YOUR_API_KEY";

        /// <summary>
        /// Gets or sets the shared key.
        /// </summary>
        internal string SharedKey { get; set; } = "YOUR_SHARED_KEY";

        /// <summary>
        /// Gets or sets the license user environment variable.
        /// </summary>
        internal string LicenseUserEnvironmentVariable { get; set; } = "AlneNexSpringLicenseUser";

        /// <summary>
        /// Gets or sets the product name.
        /// </summary>
        internal string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the product code.
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// Gets or sets the product version.
        /// </summary>
        public string ProductVersion { get; set; }

        /// <summary>
        /// Gets or sets the license file path.
        /// </summary>
        public string LicenseFilePath { get; set; }

        /// <summary>
        /// Gets or sets the Revit version.
        /// </summary>
        public string RevitVersion { get; set; }

        /// <summary>
        /// Gets or sets the main product name.
        /// </summary>
        public string MainProductName { get; set; } = "Revit";

        /// <summary>
        /// Gets or sets the user host id.
        /// </summary>
        public string UserHostId { get; set; }

        /// <summary>
        /// Gets or sets the user host name.
        /// </summary>
        public string UserHostName { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating whether environment variables of the device should be added to the API environment metadata.
        /// </summary>
        public bool IsToAddDeviceVariables { get; set; } = true;

        /// <summary>
        /// Gets or sets the flag indicating whether the days remaining should be displayed on the ribbon.
        /// </summary>
        public bool CanShowDaysRemaining { get; set; } = true;
    }
}

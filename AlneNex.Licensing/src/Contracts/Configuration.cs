/*
 * Holds the settings used to check a product's licence with the licensing service, along with
 * details of the user's host. Both constructors only store values. Any field a constructor leaves
 * unset keeps its default, and fields with no default stay null until a caller sets them. The
 * keys, the environment-variable name and the product name are internal, so only this assembly can
 * read or change them. Every property is a plain get and set with no checks, so rules such as the
 * version format are not enforced here.
 */
using AlneNex.License;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;

namespace AlneNex.Licensing.Contracts
{
    /// <summary>
    /// For Autodesk Revit Commercial Products.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Start", "D0000:Add XML comment for publicly visible type or member", Justification = "<Pending/Not Required>")]
    public class Configuration
    {
        /// <summary>
        /// The first constructor never assigns the two keys, so a configuration built with it keeps
        /// these defaults.
        /// </summary>
        private string _apiKey = "<API_KEY>";
        private string _sharedKey = "<SHARED_KEY>";
        /// <summary>
        /// This default name applies unless the second constructor replaces it.
        /// </summary>
        private string _licenseUserEnvironmentVariable = "AlneNexSpringLicenseUser";
        private string _productName;
        private string _productCode;
        private string _productVersion;
        private string _licenseFilePath;
        private string _revitVersion;
        /// <summary>
        /// Neither constructor sets this, so it stays "Revit" unless a caller assigns it.
        /// </summary>
        private string _mainProductName = "Revit";
        private string _userHostId;
        private string _userHostName;
        /// <summary>
        /// Both flags start true, and no constructor changes them.
        /// </summary>
        private bool _isToAddDeviceVariables = true;
        private bool _canShowDaysRemaining = true;

        /// <summary>
        /// Constructor only for Configuration Wizard.
        /// </summary>
        public Configuration(string productName, string productCode)
        {
            // ProductVersion, LicenseFilePath, RevitVersion, UserHostId and UserHostName stay null
            // after this constructor.
            ProductName = productName;
            ProductCode = productCode;
        }
        public Configuration(string apiKey, string sharedKey, string licenseUserEnvironmentVariable, string productName, string licenseFilePath)
        {
            // ProductCode is not assigned here and stays null until the caller sets it.
            ApiKey = apiKey;
            SharedKey = sharedKey;
            ProductName = productName;
            LicenseFilePath = licenseFilePath;
            // The setters only store values, so the order of these assignments has no effect.
            LicenseUserEnvironmentVariable = licenseUserEnvironmentVariable;
        }

        /// <summary>
        /// General/Default properties. These properties are kept internal.
        /// </summary>
        internal string ApiKey
        {
            get => _apiKey;
            set => _apiKey = value;
        }

        /// <summary>
        /// General/Default properties. These properties are kept internal.
        /// </summary>
        internal string SharedKey
        {
            get => _sharedKey;
            set => _sharedKey = value;
        }

        /// <summary>
        /// General/Default properties. These properties are kept internal.
        /// </summary>
        internal string LicenseUserEnvironmentVariable
        {
            get => _licenseUserEnvironmentVariable;
            set => _licenseUserEnvironmentVariable = value;
        }

        internal string ProductName
        {
            get => _productName;
            set => _productName = value;
        }

        /// <summary>
        /// Mandatory field.
        /// </summary>
        public string ProductCode
        {
            get => _productCode;
            set => _productCode = value;
        }

        /// <summary>
        /// Only supports Release versions in the form of N.N or N.
        /// </summary>
        public string ProductVersion
        {
            // Any string is accepted and stored as given, because nothing here checks the N.N or N
            // form.
            get => _productVersion;
            set => _productVersion = value;
        }

        /// <summary>
        /// The local location where the LicenseFile is placed after(/During) activation.
        /// </summary>
        public string LicenseFilePath
        {
            // Stored as given, with no check that the path exists or can be written.
            get => _licenseFilePath;
            set => _licenseFilePath = value;
        }

        /// <summary>
        /// (If you are an add-on to Revit) Those add-ons which derive from multiple Revit versions and has multiple license files to validate.
        /// </summary>
        public string RevitVersion
        {
            get => _revitVersion;
            set => _revitVersion = value;
        }

        /// <summary>
        /// (If you are an add-on to Revit) Links the Add-on to the the core software Revit. Mainly needed for Autdesk Product Version check. (Revit)
        /// </summary>
        public string MainProductName
        {
            get => _mainProductName;
            set => _mainProductName = value;
        }

        /// <summary>
        /// Mainly used when there is a failure which can be mapped to external system.
        /// </summary>
        public string? UserHostId
        {
            // Null is allowed and is the starting value with either constructor.
            get => _userHostId;
            set => _userHostId = value;
        }

        /// <summary>
        /// Mainly used when there is a failure which can be mapped to external system.
        /// </summary>
        public string? UserHostName
        {
            get => _userHostName;
            set => _userHostName = value;
        }

        /// <summary>
        /// To include Device Variables which are defined in License Spring <see href="https://licensespring.com/docs/api/parameters?tech=csharp#adding-variables-to-the-request">ApiParameters</see>. 
        /// </summary>
        public bool IsToAddDeviceVariables
        {
            // A plain flag; this class never reads it.
            get => _isToAddDeviceVariables;
            set => _isToAddDeviceVariables = value;
        }

        /// <summary>
        /// Not Mandatory (default: true).
        /// </summary>
        public bool CanShowDaysRemaining
        {
            get => _canShowDaysRemaining;
            set => _canShowDaysRemaining = value;
        }
    }
}

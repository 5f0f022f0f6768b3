/*
 * Installer property names that PropertyHelper reads from the Session. Each value must match the
 * property name declared in the installer package exactly, including case.
 */
namespace AlneNex.CustomActions.Helpers
{
    public static class Constants
    {
        public const string ProductName = "ProductName";
        public const string CAProductName = "CAProductName";
        public const string AddInFileName = "AddInFileName";
        public const string AddInFolderName = "AddInFolderName";
        public const string ProductVersion = "ProductVersion";
        public const string Manufacturer = "Manufacturer";
        /// <summary>
        /// ACCEPT_EULA and KEY are all uppercase, which Windows Installer treats as public
        /// properties that can be set on the command line.
        /// </summary>
        public const string AcceptEula = "ACCEPT_EULA";
        public const string AddinFolder = "AddinFolder";
        public const string TrialFileName = "TrialFileName";
        public const string TrialFolderName = "TrialFolderName";
        public const string RegistrationKey = "Registration Key";
        public const string LicenseKey = "KEY";
        public const string AppVersions = "AppVersions";
    }
}

/*
 * Reads HKLM registry values across both registry views. GetRegistryValue tries the 32-bit view
 * and then the 64-bit one. GetPDF24DisplayVersion scans the Windows uninstall list, 64-bit view
 * first, for the PDF printer tool and returns its DisplayVersion, which PrinterVersionCustomAction
 * then stores.
 */
using System.IO;
using Microsoft.Win32;

namespace AlneNex.CustomActions.Helpers
{
    internal static class RegistryHelper
    {
        internal static string GetRegistryValue(string subKeyPath, string valueName)
        {
            // Check 32-bit view.
            string valueData = GetRegistryValue(RegistryView.Registry32, subKeyPath, valueName);

            // If not found in 32-bit, check 64-bit view.
            if (valueData == null)
            {
                valueData = GetRegistryValue(RegistryView.Registry64, subKeyPath, valueName);
            }

            // A value that exists but is not a string also ends here as null, because the "as
            // string" cast in the per-view overload yields null, so it comes back empty as well.
            return valueData ?? string.Empty; // Return an empty string if the value is null
        }

        private static string GetRegistryValue(RegistryView view, string subKeyPath, string valueName)
        {
            using var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view);
            using var subKey = baseKey.OpenSubKey(subKeyPath);

            return subKey?.GetValue(valueName) as string;
        }

        public static string GetPDF24DisplayVersion()
        {
            // An empty result falls through to the 32-bit view, whether there was no match or a
            // match with no DisplayVersion.
            string version = TryGetDisplayVersion(RegistryView.Registry64);
            if (!string.IsNullOrEmpty(version))
                return version;

            return TryGetDisplayVersion(RegistryView.Registry32);
        }

        private static string TryGetDisplayVersion(RegistryView view)
        {
            const string pdf24Text = "pdf24";
            string uninstallPath = view == RegistryView.Registry64
                ? @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"
                : @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

            using var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view);
            using var uninstallKey = baseKey.OpenSubKey(uninstallPath);

            if (uninstallKey == null)
                return string.Empty;

            foreach (string subKeyName in uninstallKey.GetSubKeyNames())
            {
                using var appKey = uninstallKey.OpenSubKey(subKeyName);
                string displayName = appKey?.GetValue("DisplayName") as string;
                string displayVersion = appKey?.GetValue("DisplayVersion") as string;
                string installLocation = appKey?.GetValue("InstallLocation") as string;

                // A match needs a display name containing pdf24Text in any letter case and an
                // install folder that still exists, so uninstall entries whose folder is gone are
                // skipped.
                if (!string.IsNullOrEmpty(displayName) &&
                    displayName.ToLower().Contains(pdf24Text) &&
                    !string.IsNullOrEmpty(installLocation) &&
                    Directory.Exists(installLocation))
                {
                    // The first matching subkey wins, in the order GetSubKeyNames returns them.
                    return displayVersion ?? string.Empty;
                }
            }

            return string.Empty;
        }

    }
}

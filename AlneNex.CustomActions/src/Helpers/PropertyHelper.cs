/*
 * Extension methods on the installer Session that read named properties, keyed by the Constants
 * strings, and derive a few values from them. GetPluginFolderName and GetBundleFolderName both
 * build on the AddInFolderName property. GetAppVersions splits the comma-separated AppVersions
 * property that the app factories loop over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;

namespace AlneNex.CustomActions.Helpers
{
    public static class PropertyHelper
    {
        public static string GetProductName(this Session session)
        {
            return session[Constants.ProductName];
        }
        
        public static string GetCAProductName(this Session session)
        {
            return session[Constants.CAProductName];
        }
        
        public static string GetAddInFileName(this Session session)
        {
            return session[Constants.AddInFileName];
        }
        
        public static string GetAddInFolderName(this Session session)
        {
            return session[Constants.AddInFolderName];
        }

        public static string GetProductVersion(this Session session)
        {
            return session[Constants.ProductVersion];
        }

        public static string GetManufacturer(this Session session)
        {
            return session[Constants.Manufacturer];
        }

        /// <summary>
        /// Only the exact string "1" counts as accepted; empty, "0" or any other value gives false.
        /// </summary>
        public static bool IsEulaAccepted(this Session session)
        {
            var val = session[Constants.AcceptEula];
            return val == "1";
        }

        public static string GetLicenseKey(this Session session)
        {
            var val = session[Constants.LicenseKey];
            return val;
        }

        public static string GetTrialFileName(this Session session)
        {
            var val = session[Constants.TrialFileName];
            return val;
        }

        public static string GetTrialFolderName(this Session session)
        {
            var val = session[Constants.TrialFolderName];
            return val;
        }

        public static string GetAddinFolderPath(this Session session)
        {
            return session[Constants.AddinFolder];
        }
        
        /// <summary>
        /// Returns the same value as GetAddInFolderName; the factories use this name for their
        /// per-version plugin folders.
        /// </summary>
        public static string GetPluginFolderName(this Session session)
        {
            return session.GetAddInFolderName();
        }
        
        /// <summary>
        /// For example, AddInFolderName "Tool" gives "Tool.bundle", the folder name that
        /// AutocadFactory places under its plugin roots.
        /// </summary>
        public static string GetBundleFolderName(this Session session)
        {
            return session.GetAddInFolderName() + ".bundle";
        }
        
        /// <summary>
        /// Entries are kept as written. "2024,2025" gives two versions, "2024, 2025" keeps the
        /// leading space on the second, and an empty property gives one empty entry.
        /// </summary>
        public static List<string> GetAppVersions(this Session session)
        {
            return session[Constants.AppVersions].Split(',').ToList();
        }
    }
}

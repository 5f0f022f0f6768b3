/*
 * Removes the product's entries from the Windows uninstall list on uninstall. Both HKLM registry
 * views are searched, 64-bit first as in RegistryHelper, and every subkey whose DisplayName equals
 * the product name (any letter case) is deleted with its children. Errors are logged to the session
 * instead of thrown, each view on its own.
 */
using System;
using System.Collections.Generic;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;

namespace AlneNex.CustomActions.Helpers
{
    internal static class RegistryCleaner
    {
        private const string UninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        internal static void RemoveProductUninstallRegistryEntries(Session session, string productName)
        {
            if (string.IsNullOrEmpty(productName))
                return;

            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                try
                {
                    using var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view);
                    using var uninstallKey = baseKey.OpenSubKey(UninstallPath, writable: true);
                    if (uninstallKey == null)
                        continue;

                    var productKeys = new List<string>();
                    foreach (string subKeyName in uninstallKey.GetSubKeyNames())
                    {
                        using var appKey = uninstallKey.OpenSubKey(subKeyName);
                        if (string.Equals(appKey?.GetValue("DisplayName") as string, productName, StringComparison.OrdinalIgnoreCase))
                            productKeys.Add(subKeyName);
                    }

                    foreach (var subKeyName in productKeys)
                    {
                        session.Log("Removing uninstall entry " + subKeyName + " of " + productName);
                        uninstallKey.DeleteSubKeyTree(subKeyName, throwOnMissingSubKey: false);
                    }
                }
                catch (Exception e)
                {
                    session.Log(e.ToString());
                }
            }
        }
    }
}

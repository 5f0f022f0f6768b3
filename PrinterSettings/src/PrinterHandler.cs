/*
 * Reinstalls a virtual PDF printer by running an external install tool found through the uninstall
 * registry, then writes that printer's auto-save settings into the registry. InstallVirtualPrinter
 * first finds the tool's folder and which registry view it was listed in. It then removes any old
 * printer through the tool, through WMI and through native port deletion, cleans services,
 * installs the printer with its pipe port and service, restarts the tool's service and writes the
 * settings. The version flag from GetInstallationPath chooses both the registry view and the root
 * key the settings step writes to. Most steps swallow their own exceptions so the later steps
 * still run, but RunProcess does not catch anything.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.ServiceProcess;

using Microsoft.Win32;

namespace PrinterSettings
{
    public static class PrinterHandler
    {
        public static void InstallVirtualPrinter()
        {
            // Item1 is the install folder and Item2 is true only when the product was found in the
            // 64-bit registry view.
            Tuple<string, bool> installationData = GetInstallationPath();
            var virtualPrinterDrivePath = Path.Combine(installationData.Item1, "pdf24-PrinterInstall.exe");
            var isNewVersion = installationData.Item2;

            // Delete the printer
            var deletePrinterArgs = " -printerName \"alnenex.prosheets\" deletePrinter";
            // Each tool call runs to completion before the next step starts.
            RunProcess(virtualPrinterDrivePath, deletePrinterArgs);

            // Delete any existing printer devices using their printer name
            try
            {
                // EnablePrivileges is set so that the WMI connection can delete printer instances.
                ConnectionOptions connection = new()
                {
                    EnablePrivileges = true
                };
                ManagementScope scope = new()
                {
                    Options = connection,
                    Path = ManagementPath.DefaultPath
                };
                scope.Connect();
                ManagementClass printerClass = new(scope, new ManagementPath("Win32_Printer"), null);
                foreach (ManagementObject printer in printerClass.GetInstances())
                {
                    // The name match is exact and case-sensitive, and every matching instance is
                    // deleted.
                    if (printer.Properties["Name"].Value.ToString() == "alnenex.prosheets")
                    {
                        printer.Delete();
                    }
                }
            }
            catch (Exception)
            {
            }

            // Delete the numbered printer ports, if they are still there
            for (var i = 1; i <= 5; i++)
            {
                // Ports with suffixes -1 through -5 are tried one at a time; for example, i = 3
                // targets "...prosheets-3". A failure on one port does not stop the others.
                try
                {
                    NativeMethods.DeletePrinterPort("Local Port", "\\\\.\\pipe\\PDFPrint - alnenex.prosheets-" + i.ToString());
                }
                catch (Exception)
                {
                }
            }

            // Clean the services
            deletePrinterArgs = " cleanServices";
            // Services are cleaned after the old printer and ports are gone and before the printer
            // is installed again.
            RunProcess(virtualPrinterDrivePath, deletePrinterArgs);

            // Add the printer using PDF24-Installer
            var addPrinterArgs = " -printerName \"alnenex.prosheets\" -portName \"\\\\.\\pipe\\PDFPrint - alnenex.prosheets\" -serviceName \"alnenex.prosheets\" -log \"FILE1\" installPrinter addService";
            // The new port is the pipe name without a numeric suffix, and it is the same value
            // ApplySetting stores under "Port".
            RunProcess(virtualPrinterDrivePath, addPrinterArgs);

            // Restart PDF24 service after adding printer
            try
            {
                ServiceController controller = new("PDF24");
                // The service is stopped only if it is running. WaitForStatus blocks until it
                // reaches Stopped, so Start is not called on a service that is still stopping. If
                // the service does not exist, the exception skips the restart.
                if (controller.Status == ServiceControllerStatus.Running)
                {
                    controller.Stop();
                    controller.WaitForStatus(ServiceControllerStatus.Stopped);
                }
                controller.Start();
            }
            catch (Exception)
            {
            }

            // Settings are written after the service restart, using the registry view and root
            // chosen by the version flag.
            SetPDF24Settings(isNewVersion);

        }

        private static void RunProcess(string executablePath, string arguments)
        {
            ProcessStartInfo startInfo = new()
            {
                FileName = executablePath,
                Arguments = arguments,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using Process process = Process.Start(startInfo);
            // Blocks with no timeout until the tool exits.
            process.WaitForExit();
        }

        // Returns the installation path for pdf24 and whether it is the new version (true) or the older version (false)
        private static Tuple<string, bool> GetInstallationPath()
        {
            var isNewVersion = false;
            var installationPath = "";

            try
            {
                var uninstallPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";
                // The 64-bit view is searched first, and a match there sets isNewVersion to true.
                var registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                var uninstallKey32 = registryKey.OpenSubKey(uninstallPath, true);
                var productKey = GetProductKey(uninstallKey32);
                if (productKey != null)
                {
                    isNewVersion = true;
                    installationPath = productKey.GetValue("InstallLocation") as string;
                    productKey.Close();
                }
                else
                {
                    // The 32-bit view is tried only when the 64-bit search found no matching
                    // entry.
                    registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                    uninstallPath = "SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
                    uninstallKey32 = registryKey.OpenSubKey(uninstallPath, true);
                    productKey = GetProductKey(uninstallKey32);
                    if (productKey != null)
                    {
                        isNewVersion = false;
                        installationPath = productKey.GetValue("InstallLocation") as string;
                        productKey.Close();
                    }
                }
                uninstallKey32.Close();
                registryKey.Close();
            }
            catch (Exception)
            {
            }
            // Any exception leaves the defaults in place: an empty path and false.
            return new Tuple<string, bool>(installationPath, isNewVersion);
        }

        /// <summary>
        /// Returns the first uninstall subkey whose DisplayName contains the searched name in any
        /// letter case and whose InstallLocation names a folder that exists. The returned key is
        /// left open for the caller to close, and each non-matching key is closed.
        /// </summary>
        private static RegistryKey GetProductKey(RegistryKey key)
        {
            RegistryKey productKey = null;
            // Select is lazy, so each subkey is opened only when the loop reaches it, and subkeys
            // after the match are never opened.
            var uninstallKeys = key.GetSubKeyNames()
                .Select(keyName => key.OpenSubKey(keyName));
            foreach (RegistryKey sKey in uninstallKeys)
            {
                var displayName = sKey.GetValue("DisplayName") as string;
                var installLocation = sKey.GetValue("InstallLocation") as string;
                if (displayName != null && displayName.ToLower().Contains("pdf24") && installLocation != null && Directory.Exists(installLocation))
                {
                    productKey = sKey;
                    break;
                }
                sKey.Close();
            }
            return productKey;
        }

        /// <summary>
        /// Writes the current-user hive first and then the local-machine hive, using the same view
        /// and root for both as chosen by isNewVersion.
        /// </summary>
        private static void SetPDF24Settings(bool isNewVersion)
        {
            if (isNewVersion)
            {
                ApplySetting(RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64), "SOFTWARE\\PDF24");
            }
            else
            {
                ApplySetting(RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32), "SOFTWARE\\PDFPRINT");
            }

            if (isNewVersion)
            {
                ApplySetting(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64), "SOFTWARE\\PDF24");
            }
            else
            {
                ApplySetting(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\PDFPRINT");
            }
        }

        private static bool SubKeyExists(RegistryKey registry, string path)
        {
            using RegistryKey key = registry.OpenSubKey(path, true);
            // The key is disposed right away; only whether it exists is reported.
            return key != null;
        }

        /// <summary>
        /// Ensures that the root, Services and per-printer keys exist, then sets NoTrayIcon on the
        /// root and the auto-save values on the printer key. Existing values are overwritten.
        /// </summary>
        private static void ApplySetting(RegistryKey registry, string rootNode)
        {
            if (!SubKeyExists(registry, rootNode))
            {
                registry.CreateSubKey(rootNode).Close();
            }
            if (!SubKeyExists(registry, rootNode + "\\Services"))
            {
                registry.CreateSubKey(rootNode + "\\Services").Close();
            }
            if (!SubKeyExists(registry, rootNode + "\\Services\\alnenex.prosheets"))
            {
                registry.CreateSubKey(rootNode + "\\Services\\alnenex.prosheets").Close();
            }

            var subKey = registry.OpenSubKey(rootNode, true);
            if (subKey != null)
            {
                subKey.SetValue("NoTrayIcon", 1, RegistryValueKind.DWord);
                subKey.Close();
            }

            var subKey2 = registry.OpenSubKey(rootNode + "\\Services\\alnenex.prosheets", true);
            if (subKey2 != null)
            {
                // Stored as a plain string value, so the %localappdata% token is written literally
                // and the registry does not expand it.
                subKey2.SetValue("AutoSaveDir", "%localappdata%\\AlneNex\\ProSheets\\Temp\\PDF");
                subKey2.SetValue("AutoSaveFileCmd", "");
                subKey2.SetValue("AutoSaveFilename", "$fileName");
                subKey2.SetValue("AutoSaveOpenDir", 0, RegistryValueKind.DWord);
                subKey2.SetValue("AutoSaveOverwriteFile", 1, RegistryValueKind.DWord);
                subKey2.SetValue("AutoSaveShowProgress", 0, RegistryValueKind.DWord);
                subKey2.SetValue("AutoSaveUseFileChooser", 0, RegistryValueKind.DWord);
                subKey2.SetValue("AutoSaveUseFileCmd", 0, RegistryValueKind.DWord);
                subKey2.SetValue("FilenameErasements", "");
                subKey2.SetValue("Handler", "autoSave");
                subKey2.SetValue("LoadInCreatorIfOpen", 0, RegistryValueKind.DWord);
                subKey2.SetValue("ShellCmd", "");
                // Must match the portName given to installPrinter in InstallVirtualPrinter.
                subKey2.SetValue("Port", "\\\\.\\pipe\\PDFPrint - alnenex.prosheets");
                subKey2.Close();
            }
        }
    }
}

/*
 * Windows Installer custom actions that register and remove two things: a notification identity
 * under HKLM with a display name and an optional icon, and a custom URL scheme under HKCU that
 * opens the scheduler launcher. Install first checks that the launcher exists in its fixed
 * common-application-data folder, writes the embedded icon beside it, writes the identity key and
 * then registers the scheme. Uninstall deletes both key trees and the icon file. The path
 * properties are rebuilt on every access from the constants and the common application data
 * folder. Icon and scheme failures only log warnings, while errors with the HKLM key make the
 * action fail.
 */
using System;
using System.IO;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;

namespace PrinterSettings
{
    public static class SchedulerSetupCustomActions
    {
        private const string AppUserModelId = "AlneNex.ProSheets.Scheduler";
        private const string DisplayName = "ProSheets Scheduler";
        private const string IconResourceName = "PrinterSettings.launcher.ico";
        private const string SchedulerLauncherFolderName = "Scheduler Launcher";
        private const string ReportScheme = "prosheets-report";

        /// <summary>
        /// The identity key path is Software\Classes\AppUserModelId\ followed by the model id.
        /// </summary>
        private static string RegistryKeyPath =>
            @"Software\Classes\AppUserModelId\" + AppUserModelId;

        private static string LocalAppDataSchedulerDir =>
            Path.Combine("AlneNex", "ProSheets", SchedulerLauncherFolderName);

        private static string ProgramDataSchedulerDir =>
            Path.Combine("ProSheets", SchedulerLauncherFolderName);

        private static string LauncherDeployDir =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProgramDataSchedulerDir);

        private static string DefaultLauncherPath =>
            Path.Combine(LauncherDeployDir, "AlneNex.ProSheets.Scheduler.Launcher.exe");

        /// <summary>
        /// This resolves to the same folder as LauncherDeployDir, so the icon is written next to
        /// the launcher executable.
        /// </summary>
        private static string LauncherIconDir =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProgramDataSchedulerDir);

        private static string IconPath =>
            Path.Combine(LauncherIconDir, "ProSheetsScheduler.ico");

        [CustomAction]
        public static ActionResult InstallSchedulerToastIdentity(Session session)
        {
            session.Log("Begin InstallSchedulerToastIdentity");

            try
            {
                // The Launcher is deployed to a fixed location.
                var launcherPath = DefaultLauncherPath;
                if (!File.Exists(launcherPath))
                {
                    // Only this action is skipped: the rest of the install goes on.
                    session.Log($"Launcher executable not found at: {launcherPath}");
                    return ActionResult.Success;
                }

                // A null result means no icon was written, and in that case IconUri is left unset.
                var iconPath = WriteIcon(session);

                // CreateSubKey opens the key if it already exists, so running the install again
                // overwrites the values.
                using (var key = Registry.LocalMachine.CreateSubKey(RegistryKeyPath, writable: true))
                {
                    if (key == null)
                    {
                        throw new InvalidOperationException($"Could not open/create HKLM\\{RegistryKeyPath}");
                    }

                    // Written as ExpandString, so any environment variable references are expanded
                    // when the value is read.
                    key.SetValue("DisplayName", DisplayName, RegistryValueKind.ExpandString);
                    if (!string.IsNullOrWhiteSpace(iconPath))
                    {
                        key.SetValue("IconUri", iconPath, RegistryValueKind.ExpandString);
                    }
                }

                // Register the prosheets-report:// URL scheme so that it opens the Launcher's report viewer.
                RegisterReportScheme(session, launcherPath);

                return ActionResult.Success;
            }
            catch (Exception exception)
            {
                session.Log(exception.ToString());
                return ActionResult.Failure;
            }
        }

        [CustomAction]
        public static ActionResult UninstallSchedulerToastIdentity(Session session)
        {
            session.Log("Begin UninstallSchedulerToastIdentity");

            try
            {
                // Because throwOnMissingSubKey is false, uninstall still succeeds when the key was
                // never created.
                Registry.LocalMachine.DeleteSubKeyTree(RegistryKeyPath, throwOnMissingSubKey: false);
                // Scheme removal catches and logs its own errors, so it cannot make the action
                // return Failure.
                UnregisterReportScheme(session);

                try
                {
                    // Icon removal has its own try block, so a locked or missing file is only
                    // logged.
                    if (File.Exists(IconPath))
                    {
                        File.Delete(IconPath);
                    }
                }
                catch (Exception iconException)
                {
                    session.Log(iconException.ToString());
                }

                return ActionResult.Success;
            }
            catch (Exception exception)
            {
                session.Log(exception.ToString());
                return ActionResult.Failure;
            }
        }

        /// <summary>
        /// Returns IconPath on success. It returns null when the manifest resource name matches
        /// nothing or when creating the folder or file throws.
        /// </summary>
        private static string WriteIcon(Session session)
        {
            try
            {
                using var iconStream = System.Reflection.Assembly
                    .GetExecutingAssembly()
                    .GetManifestResourceStream(IconResourceName);

                if (iconStream == null)
                {
                    return null;
                }

                Directory.CreateDirectory(LauncherIconDir);

                // File.Create replaces any icon file that is already there.
                using (var fileStream = File.Create(IconPath))
                {
                    iconStream.CopyTo(fileStream);
                }

                return IconPath;
            }
            catch (Exception exception)
            {
                session.Log("WARNING: could not write the toast icon: " + exception.Message);
                return null;
            }
        }

        // ------------------------------------------------------------------------------------
        // prosheets-report:// custom URL scheme (HKCU, no elevation needed)
        // ------------------------------------------------------------------------------------

        private static string ReportSchemeKeyPath => @"Software\Classes\" + ReportScheme;

        /// <summary>
        /// Writes the usual URL-protocol layout: a description as the default value, an empty "URL
        /// Protocol" value, a DefaultIcon subkey and a shell\open\command subkey. Any failure is
        /// logged as a warning and the install continues.
        /// </summary>
        private static void RegisterReportScheme(Session session, string launcherPath)
        {
            try
            {
                using var key = Registry.CurrentUser.CreateSubKey(ReportSchemeKeyPath, writable: true);
                if (key == null)
                {
                    throw new InvalidOperationException($"Could not open/create HKCU\\{ReportSchemeKeyPath}");
                }

                key.SetValue(null, "URL:ProSheets Scheduler Report");
                key.SetValue("URL Protocol", "");

                using (var defaultIconKey = key.CreateSubKey("DefaultIcon", writable: true))
                {
                    // The ",0" suffix selects the first icon resource inside the launcher
                    // executable.
                    defaultIconKey?.SetValue(null, $"{Quote(launcherPath)},0");
                }

                using (var commandKey = key.CreateSubKey(@"shell\open\command", writable: true))
                {
                    if (commandKey == null)
                    {
                        throw new InvalidOperationException("Could not create the shell\\open\\command subkey.");
                    }

                    // For example, a launcher at C:\X\L.exe gives "C:\X\L.exe" report --uri "%1",
                    // and the shell replaces %1 with the clicked URL.
                    commandKey.SetValue(null, $"{Quote(launcherPath)} report --uri \"%1\"");
                }

                session.Log($"Registered report scheme 'HKCU\\{ReportSchemeKeyPath}' -> {launcherPath}");
            }
            catch (Exception exception)
            {
                session.Log("WARNING: could not register report scheme: " + exception.Message);
            }
        }

        private static void UnregisterReportScheme(Session session)
        {
            try
            {
                Registry.CurrentUser.DeleteSubKeyTree(ReportSchemeKeyPath, throwOnMissingSubKey: false);
            }
            catch (Exception exception)
            {
                session.Log("WARNING: could not delete HKCU report scheme key: " + exception.Message);
            }
        }

        /// <summary>
        /// Quoting keeps a path with spaces as one argument; the launcher folder name itself
        /// contains a space.
        /// </summary>
        private static string Quote(string path) => $"\"{path}\"";
    }
}

/*
 * Each IAppFactory implementation serves one supported host application. It tells the installer
 * where the trial add-in comes from, where it goes for each host version, and how to clean up on
 * uninstall. Paths come from Windows special folders and from session properties read via
 * PropertyHelper. CleanInstallation deletes the add-in folders and files for every version listed
 * in AppVersions, and most hosts then pass the product name to RegistryCleaner. All cleanup logs
 * errors to the session instead of throwing.
 */
using Microsoft.Deployment.WindowsInstaller;
using System;
using System.IO;
using AlneNex.CustomActions.Helpers;

namespace AlneNex.CustomActions.Factory;

/// <summary>
/// Contract for a host: the trial source path, the per-version destination folder, and the
/// uninstall cleanup.
/// </summary>
internal interface IAppFactory
{
    string GetTrialLocationPath(Session session);
    string GetTrialDestinationFolder(Session session, string appVersion);
    void CleanInstallation(Session session);
}

/// <summary>
/// Uses one bundle folder under the ApplicationPlugins root for all versions, with per-version
/// content under Contents.
/// </summary>
internal class AutocadFactory : IAppFactory
{
    public string GetTrialLocationPath(Session session)
    {
        return GetBundleLocation(session);
    }

    public string GetTrialDestinationFolder(Session session, string appVersion)
    {
        // For example, version "2025" with AddInFolderName "Tool" gives
        // ApplicationPlugins\Tool.bundle\Contents\2025 under Program Files (x86).
        return Path.Combine(GetBundleLocation(session), "Contents", appVersion);
    }

    public static string GetBundleLocation(Session session)
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Autodesk\\ApplicationPlugins", session.GetBundleFolderName());
    }

    /// <summary>
    /// Same bundle name under CommonApplicationData; uninstall cleans this location too.
    /// </summary>
    public static string GetBundleOldLocation(Session session)
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Autodesk\\ApplicationPlugins", session.GetBundleFolderName());
    }

    public void CleanInstallation(Session session)
    {
        try
        {
            // One try block covers everything, so an exception in the first delete skips the
            // second delete and the registry cleanup.
            if (Directory.Exists(GetBundleLocation(session)))
                Directory.Delete(GetBundleLocation(session), true);
            if (Directory.Exists(GetBundleOldLocation(session)))
                Directory.Delete(GetBundleOldLocation(session), true);

            var productName = session.GetProductName();
            RegistryCleaner.RemoveProductUninstallRegistryEntries(session, productName);
        }
        catch (Exception e)
        {
            session.Log(e.ToString());
        }
    }
}

/// <summary>
/// Installs per host version under an Addins tree whose root depends on the version; see
/// GetAddinRootFolder.
/// </summary>
internal class RevitFactory : IAppFactory
{
    public const string FolderPath = @"Autodesk\Revit\Addins";

    public string GetTrialLocationPath(Session session)
    {
        return session.GetAddinFolderPath();
    }

    /// <summary>
    /// For example, version "2026" with folder "Tool" gives
    /// &lt;CommonApplicationData&gt;\...\Addins\2026\Tool, while "2027" roots the same relative
    /// path at ProgramFiles64Folder.
    /// </summary>
    public string GetTrialDestinationFolder(Session session, string appVersion)
    {
        return Path.Combine(GetAddinRootFolder(session, appVersion), FolderPath, appVersion,
            session.GetPluginFolderName());
    }

    public void CleanInstallation(Session session)
    {
        try
        {
            var folderName = session.GetPluginFolderName();
            foreach (var appVersion in session.GetAppVersions())
            {
                var addinRoot = GetAddinRootFolder(session, appVersion);
                var appDataPath = Path.Combine(addinRoot, FolderPath, appVersion);
                var revitFolder = Path.Combine(appDataPath, folderName);
                // The folder delete and the add-in file delete each have their own try, so a
                // locked file for one version does not stop cleanup of the others.
                if (Directory.Exists(appDataPath) && Directory.Exists(revitFolder))
                {
                    try
                    {
                        Directory.Delete(revitFolder, true);
                    }
                    catch (Exception e)
                    {
                        session.Log(e.ToString());
                    }
                }

                // The add-in file sits beside the plugin folder, directly in the version's Addins
                // folder.
                var addinFile = session.GetAddInFileName();
                var addInFilePath = Path.Combine(appDataPath, addinFile);
                if (File.Exists(addInFilePath))
                {
                    try
                    {
                        File.Delete(addInFilePath);
                    }
                    catch (Exception e)
                    {
                        session.Log(e.ToString());
                    }
                }
            }

            var productName = session.GetProductName();

            RegistryCleaner.RemoveProductUninstallRegistryEntries(session, productName);
        }
        catch (Exception e)
        {
            session.Log(e.ToString());
        }
    }

    /// <summary>
    /// Versions that parse as integers below 2027 use CommonApplicationData. Version 2027 and
    /// above, and any non-numeric version such as "2026a", use the installer's ProgramFiles64Folder
    /// property.
    /// </summary>
    private static string GetAddinRootFolder(Session session, string version)
    {
        if (int.TryParse(version, out var versionInt)
            && versionInt < 2027)
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        return session["ProgramFiles64Folder"];
    }
}

/// <summary>
/// Cleans up the same way as RevitFactory, with per-version folders named after the host and
/// version; here the root is always CommonApplicationData, whatever the version.
/// </summary>
internal class InventorFactory : IAppFactory
{
    public string GetTrialLocationPath(Session session)
    {
        return session.GetAddinFolderPath();
    }

    public string GetTrialDestinationFolder(Session session, string appVersion)
    {
        return Path.Combine(GetAddinRootFolder(session, appVersion), "Autodesk", "Inventor " + appVersion, "Addins",
            session.GetPluginFolderName());
    }

    public void CleanInstallation(Session session)
    {
        try
        {
            var folderName = session.GetPluginFolderName();

            foreach (var appVersion in session.GetAppVersions())
            {
                var addinRoot = GetAddinRootFolder(session, appVersion);
                var appDataPath = Path.Combine(addinRoot, "Autodesk", "Inventor " + appVersion, "Addins");
                var inventorFolder = Path.Combine(appDataPath, folderName);
                if (Directory.Exists(appDataPath) && Directory.Exists(inventorFolder))
                {
                    try
                    {
                        Directory.Delete(inventorFolder, true);
                    }
                    catch (Exception e)
                    {
                        session.Log(e.ToString());
                    }
                }

                var addinFile = session.GetAddInFileName();
                var addInFilePath = Path.Combine(appDataPath, addinFile);
                if (File.Exists(addInFilePath))
                {
                    try
                    {
                        File.Delete(addInFilePath);
                    }
                    catch (Exception e)
                    {
                        session.Log(e.ToString());
                    }
                }
            }

            var productName = session.GetProductName();

            RegistryCleaner.RemoveProductUninstallRegistryEntries(session, productName);
        }
        catch (Exception e)
        {
            session.Log(e.ToString());
        }
    }

    private static string GetAddinRootFolder(Session session, string version)
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
    }
}

/// <summary>
/// Deletes only the plugin folder in each version's Add-Ons directory; this host has no add-in file
/// and no registry cleanup.
/// </summary>
internal class ArchicadFactory : IAppFactory
{
    public string GetTrialLocationPath(Session session)
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "GRAPHISOFT");
    }

    public string GetTrialDestinationFolder(Session session, string appVersion)
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "GRAPHISOFT\\Archicad " + appVersion + "\\Add-Ons\\" + session.GetPluginFolderName());
    }

    public void CleanInstallation(Session session)
    {
        try
        {
            var folderName = session.GetPluginFolderName();

            foreach (var appVersion in session.GetAppVersions())
            {
                var appDataPath = Path.Combine(session["ProgramFiles64Folder"], "GRAPHISOFT\\Archicad " + appVersion + "\\Add-Ons");
                var archicadFolder = Path.Combine(appDataPath, folderName);
                // The version's Add-Ons folder is checked first, so versions not present on this
                // machine are skipped silently.
                if (Directory.Exists(appDataPath) && Directory.Exists(archicadFolder))
                {
                    try
                    {
                        Directory.Delete(archicadFolder, true);
                    }
                    catch (Exception e)
                    {
                        session.Log(e.ToString());
                    }
                }
            }
        }
        catch (Exception e)
        {
            session.Log(e.ToString());
        }
    }
}

/// <summary>
/// Takes the trial add-in from a Program Files folder named by the CAProductName property, and
/// leaves uninstall cleanup empty.
/// </summary>
internal class AppManagerFactory : IAppFactory
{
    public string GetTrialLocationPath(Session session)
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), session.GetCAProductName());
    }

    public string GetTrialDestinationFolder(Session session, string appVersion)
    {
        // The version argument plays no part, so every version maps to the Program Files folder.
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
    }

    public void CleanInstallation(Session session)
    {
    }
}

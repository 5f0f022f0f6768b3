/*
 * Startup sequence shared by the add-ins. In order, it starts the add-in helper with the host user
 * name, adds the application with the host log file, logs build and host versions, and rejects
 * unsupported host versions. It then initializes AlneNexApplication, registers the plugin and
 * starts an update check. Any exception here is caught and logged by BaseExternalApplication,
 * which reports Failed. Shutdown closes GeneralFunction and then finishes the license handler if
 * one resolves.
 */
using Autodesk.Revit.UI;

using System;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.Commons.Core
{
    public abstract class AlneNexExternalApplication : BaseExternalApplication
    {
        public override void OnStartup()
        {
            var uiControlledApplication = Application;

            var revitApplication = uiControlledApplication.ControlledApplication;
            AddinHelper.Start(revitApplication.Username);

            GeneralFunction.AddApplication(revitApplication.LogFilename);

            //Log Version
            GeneralFunction.GetService<ICustomLogger>().Log("Version Build " + AlneNexApplication.Version);
            GeneralFunction.GetService<ICustomLogger>().Log("Revit Version " + ApplicationVersion.Version);

            var versionNumber = revitApplication.VersionNumber;
            // The throw skips every step below and ends in the base class's catch, which logs the
            // error and returns Failed.
            if (!RevitCompareHelper.IsValidRevit(versionNumber))
            {
                throw new Exception("Invalid Revit version");
            }
                

            var intVersionNumber = 0;
            // A version string such as "2021" gives 2021; a non-numeric string leaves 0, and that
            // 0 is still passed to Initialize.
            var isValidNumber = int.TryParse(versionNumber, out intVersionNumber);

            // SetApplication gets the raw version string and Initialize gets the parsed number.
            AlneNexApplication.SetApplication(versionNumber, PluginName);
            AlneNexApplication.Initialize(intVersionNumber, PluginName, LocalAppDataFolderName);
            GeneralFunction.RegisterPlugin(PluginName);
            GeneralFunction.SetStatus("");

            UpdateWebHelper.CheckForUpdateAsync(AlneNexApplication.GetVersion());
        }

        public override void OnShutdown()
        {
            GeneralFunction.Close();
            LicenseEventHandler licenseEventHandler = GeneralFunction.GetService<LicenseEventHandler>();
            // Finish runs only when the lookup returns a handler.
            if (licenseEventHandler == null) return;

            licenseEventHandler.Finish();
        }
    }
}

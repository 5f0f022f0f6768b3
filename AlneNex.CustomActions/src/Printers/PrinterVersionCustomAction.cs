/*
 * Installer custom actions that store and remove the PDF printer tool's installed version in the
 * registry: SetPdfVersion reads it through RegistryHelper and writes it via Pdf24Registry, and
 * RemovePdfVersion deletes the stored key.
 */
using System;
using Microsoft.Deployment.WindowsInstaller;
using ActionResult = Microsoft.Deployment.WindowsInstaller.ActionResult;
using Session = Microsoft.Deployment.WindowsInstaller.Session;

namespace AlneNex.CustomActions.Printers
{
    public static class PrinterVersionCustomAction
    {
        [CustomAction]
        public static ActionResult SetPdfVersion(Session session)
        {
            try
            {
                var version = Helpers.RegistryHelper.GetPDF24DisplayVersion();
                session.Log("Pdf24 Version: " + version);

                Pdf24Registry.SetVersion(version);
            }
            catch (Exception e)
            {
                session.Log(e.ToString());
            }
            
            // Success is returned even after an exception, which is only logged, so this step
            // never fails the installation.
            return ActionResult.Success;
        }
        
        [CustomAction]
        public static ActionResult RemovePdfVersion(Session session)
        {
            try
            {
                Pdf24Registry.RemoveVersionKey();
            }
            catch (Exception e)
            {
                session.Log(e.ToString());
            }
            
            return ActionResult.Success;
        }
    }
}

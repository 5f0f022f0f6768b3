/*
 * Installer custom action that logs its start, reinstalls the virtual printer through
 * PrinterHandler, and reports success to Windows Installer.
 */
using Microsoft.Deployment.WindowsInstaller;

namespace PrinterSettings
{
    public class CustomActions
    {
        [CustomAction]
        public static ActionResult PrinterSettings(Session session)
        {
            session.Log("Begin PrinterSettings");
            PrinterHandler.InstallVirtualPrinter();
            return ActionResult.Success;
        }
    }
}

using System.IO;
using AlneNex.CustomActions.Printers;
using Microsoft.Deployment.WindowsInstaller;
using PrinterSettings;
using Xunit;

namespace AlneNex.CustomActions.Tests
{
    public class CustomActionTests
    {
        [Fact]
        public void PdfVersionActionsNeverFailTheInstallation()
        {
            // No registry here: the failure is logged and the step still reports success.
            var session = new Session();

            Assert.Equal(ActionResult.Success, PrinterVersionCustomAction.SetPdfVersion(session));
            Assert.Equal(ActionResult.Success, PrinterVersionCustomAction.RemovePdfVersion(session));
            Assert.NotEmpty(session.LogLines);
        }

        [Fact]
        public void ToastIdentityIsSkippedWithoutTheDeployedLauncher()
        {
            var session = new Session();
            var launcher = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
                "ProSheets", "Scheduler Launcher", "AlneNex.ProSheets.Scheduler.Launcher.exe");
            Assert.False(File.Exists(launcher));

            Assert.Equal(ActionResult.Success, SchedulerSetupCustomActions.InstallSchedulerToastIdentity(session));
            Assert.Contains(session.LogLines, line => line.Contains(launcher));
        }
    }
}

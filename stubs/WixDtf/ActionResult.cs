// Stand-in for the Windows Installer host (WiX DTF): what a custom action reports back to the installer.
namespace Microsoft.Deployment.WindowsInstaller
{
    public enum ActionResult
    {
        Success,
        Failure,
        SkipRemainingActions
    }
}

using AlneNex.One.Commons.Core.Base;
using AlneNex.One.Commons.Models;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlneNex.One.Tests.Commons007;

public class ExternalCommandBaseTests
{
    private sealed class WorkCommand : ExternalCommandBase
    {
        public bool WorkRan;
        public WorkCommand() => _pluginInfo = new PluginInfo { Name = "Commons007Tool" };
        public override Result Execute()
        {
            WorkRan = true;
            return Result.Succeeded;
        }
    }

    [Fact]
    public void RefusedLicence_CancelsWithoutRunningTheWork()
    {
        // The licence is asked under the name licensing was started with, not the tool's own.
        AlneNex.One.Commons.Core.AlneNexApplication.SetApplication("2025", "AlneNexOne");
        var uiApp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
        uiApp.OpenDocument(new Document("Project1"));
        var command = new WorkCommand();
        string message = null;

        var result = ((IExternalCommand)command).Execute(new ExternalCommandData(uiApp), ref message, new ElementSet());

        Assert.Equal(Result.Cancelled, result);
        Assert.False(command.WorkRan);
        Assert.Contains("AlneNexOne", message);
        Assert.DoesNotContain("Commons007Tool", message);
    }
}

using AlneNex.One.Commons.Core;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using SharedEvent = AlneNex.One.Commons.Core.RevitApplication;

namespace AlneNex.One.Tests.Commons;

[Collection(RevitSession.Name)]
public class ExternalEventTests
{
    private sealed class FailingUnit : ExternalEventInfo
    {
        public override void Execute(UIApplication app) => throw new InvalidOperationException("unit failed");
    }

    private static UIApplication StartSession()
    {
        var uiApplication = new UIApplication(new RevitApplication());
        GeneralFunction.AddApplication(Path.Combine(Directory.CreateTempSubdirectory("AlneNexOneEvents").FullName, "journal.0001.txt"));
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        return uiApplication;
    }

    [Fact]
    public void Queued_units_run_in_order_on_the_shared_event_and_a_failing_one_does_not_stop_the_rest()
    {
        var uiApplication = StartSession();
        var failing = new FailingUnit { IsSuccess = true };
        var ran = new List<string>();

        GeneralFunction.RaiseEvent(SharedEvent.EventHandler, failing);
        GenericExternalEventInfo.Raise(app => ran.Add(app == uiApplication ? "action" : "other session"), () => ran.Add("finished"));

        Assert.False(failing.IsSuccess);
        Assert.NotNull(failing.Logger);
        Assert.Equal(new[] { "action", "finished" }, ran);
    }

    [Fact]
    public void A_posted_command_refuses_a_second_one_until_the_host_has_idled_twice()
    {
        var uiApplication = StartSession();
        var finished = 0;

        Assert.True(PostableCommandExternalEventInfo.Raise(PostableCommand.Worksets, () => finished++));
        Assert.False(PostableCommandExternalEventInfo.Raise(PostableCommand.ManageViewTemplates, () => finished++));
        Assert.Equal(new[] { (int)PostableCommand.Worksets }, uiApplication.PostedCommands.Select(id => id.Id));

        uiApplication.RaiseIdling();
        Assert.Equal(0, finished);
        uiApplication.RaiseIdling();
        Assert.Equal(1, finished);
        Assert.False(PostableCommandExternalEventInfo.IsCommandRunning);
    }
}

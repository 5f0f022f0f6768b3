using AlneNex.One.Commons.Core;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.UI;
using Support;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.Commons;

[Collection(RevitSession.Name)]
public class DispatcherTests
{
    private sealed class Unit : ExternalEventInfo
    {
        public UIApplication RanWith;
        public override void Execute(UIApplication app) => RanWith = app;
    }

    [Fact]
    public void Actions_and_units_queued_on_the_dispatcher_made_at_start_run_once_in_the_session()
    {
        var uiApplication = new UIApplication(new RevitApplication());
        AlneNex.One.Commons.Services.RevitService.CurrentUIApplication = uiApplication;
        AlneNexApplication.Initialize(2025, "AlneNexOne", "AlneNexOne");
        var unit = new Unit();
        var ran = 0;
        Exception reported = new InvalidOperationException("not reported");
        ExternalEventDispatcher.Instance.ExceptionRaised += (_, ex) => reported = ex;

        ExternalEventDispatcher.Instance.AddHandler(unit);
        ExternalEventDispatcher.Raise(() => ran++);
        ExternalEventDispatcher.ExternalEvent.Raise();

        Assert.Same(uiApplication, unit.RanWith);
        Assert.Equal(1, ran);
        Assert.Null(reported);
    }
}

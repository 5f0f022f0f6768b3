using AlneNex.Loader;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.Start;

/// <summary>
/// Each tool's ribbon button, pressed as Revit presses it: the button's class is the loader's proxy,
/// which runs the tool's command in the add-in, and the refused licence ends it before its window.
/// </summary>
[Collection(RevitSession.Name)]
public class ButtonTests
{
    [Theory]
    [InlineData("btnOneFilter", "AlneNex.One.OneFilter.Command")]
    [InlineData("btnSelectionsManager", "AlneNex.One.OneFilter.ToggleSelectionManagerPaneCommand")]
    [InlineData("btnRegisterSelectionsManager", "SelectionsManager.Commands.RegisterSelectionsManagerCommand")]
    [InlineData("btnMonitorOnIdling", "SelectionsManager.Commands.MonitorOnIdlingCommand")]
    [InlineData("btnMonitorOnViewActivated", "SelectionsManager.Commands.MonitorOnViewActivatedCommand")]
    [InlineData("btnOneParameter", "AlneNex.One.OneParameter.Core.Base.ExternalCommand")]
    [InlineData("btnSheetGen", "AlneNex.One.SheetGen.MainCommand")]
    [InlineData("btnViewManager", "AlneNex.One.SheetGen.ViewManagerCommand")]
    [InlineData("btnSheetLink", "AlneNex.One.SheetLink.CommandSheetLink")]
    [InlineData("btnPanelLink", "AlneNex.One.PanelLink.Panelschedules")]
    [InlineData("btnTableGen", "AlneNex.One.TableGen.Core.CommandTableGen")]
    [InlineData("btnAutoSync", "AlneNex.One.TableGen.Core.CommandAutoSync")]
    [InlineData("btnFamilyReviser", "AlneNex.One.FamilyReviser.Core.ExternalCommands.CommandFamilyReviser")]
    [InlineData("btnParaManager", "AlneNex.One.ParaManager.Core.ExternalCommands.CommandParaManager")]
    [InlineData("btnReOrdering", "AlneNex.One.ReOrdering.Command")]
    [InlineData("btnViewAligner", "AlneNex.One.ViewAligner.ExternalCommands.ViewAlignerExternalCommand")]
    [InlineData("btnQuickViews", "AlneNex.RoomPro.Core.ExternalCommands.QuickViewsCmd")]
    public void A_button_runs_its_command_through_the_loader_proxy_and_the_refused_licence_ends_it(string buttonName, string commandType)
    {
        var uiApplication = new UIApplication(new RevitApplication { VersionNumber = "2025" });
        var application = new UIControlledApplication(uiApplication);
        application.ControlledApplication.LogFilename = Path.Combine(Directory.CreateTempSubdirectory("AlneNexOneButton").FullName, "journal.0001.txt");
        new Main().OnStartup(application);
        uiApplication.OpenDocument(new Document("Project1"));
        var button = application.GetRibbonPanels("AlneNexOne").SelectMany(panel => panel.GetItems()).OfType<PushButton>()
            .Single(b => b.Name == buttonName);
        var proxy = (IExternalCommand)Activator.CreateInstance(typeof(Main).Assembly.GetType(button.ClassName, throwOnError: true)!)!;
        string message = null;

        var result = proxy.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());

        Assert.Equal((Result.Cancelled, commandType), (result, button.ClassName));
        Assert.Contains("licence", message);
        Assert.Equal(Result.Succeeded, new Main().OnShutdown(application));
    }
}

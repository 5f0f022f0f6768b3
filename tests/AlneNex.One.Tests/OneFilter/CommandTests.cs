using System;
using System.IO;
using AlneNex.Loader;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.OneFilter;

[Collection(RevitSession.Name)]
public class CommandTests
{
    [Theory]
    [InlineData("AlneNex.One.OneFilter.Command")]
    [InlineData("AlneNex.One.OneFilter.ToggleSelectionManagerPaneCommand")]
    [InlineData("SelectionsManager.Commands.RegisterSelectionsManagerCommand")]
    [InlineData("SelectionsManager.Commands.MonitorOnIdlingCommand")]
    [InlineData("SelectionsManager.Commands.MonitorOnViewActivatedCommand")]
    public void The_OneFilter_and_Selections_Manager_buttons_run_their_commands_through_the_loader_proxy_and_a_refused_licence_ends_them(string commandType)
    {
        var uiApplication = new UIApplication(new RevitApplication { VersionNumber = "2025" });
        var application = new UIControlledApplication(uiApplication);
        application.ControlledApplication.LogFilename = Path.Combine(Directory.CreateTempSubdirectory("OneFilterCommand").FullName, "journal.0001.txt");
        new Main().OnStartup(application);
        uiApplication.OpenDocument(new Document("Project1"));
        var proxy = (IExternalCommand)Activator.CreateInstance(typeof(Main).Assembly.GetType(commandType, throwOnError: true)!)!;
        string message = null;

        var result = proxy.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());

        Assert.Equal(Result.Cancelled, result);
        Assert.Contains("licence", message);
        Assert.Equal(Result.Succeeded, new Main().OnShutdown(application));
    }
}

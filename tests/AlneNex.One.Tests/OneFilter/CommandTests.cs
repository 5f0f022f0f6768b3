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
    [Fact]
    public void The_OneFilter_button_runs_the_command_through_its_loader_proxy_and_a_refused_licence_ends_it_before_the_window()
    {
        var uiApplication = new UIApplication(new RevitApplication { VersionNumber = "2025" });
        var application = new UIControlledApplication(uiApplication);
        application.ControlledApplication.LogFilename = Path.Combine(Directory.CreateTempSubdirectory("OneFilterCommand").FullName, "journal.0001.txt");
        new Main().OnStartup(application);
        uiApplication.OpenDocument(new Document("Project1"));
        var proxy = (IExternalCommand)Activator.CreateInstance(typeof(Main).Assembly.GetType("AlneNex.One.OneFilter.Command", throwOnError: true)!)!;
        string message = null;

        var result = proxy.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());

        Assert.Equal(Result.Cancelled, result);
        Assert.Contains("licence", message);
        Assert.Equal(Result.Succeeded, new Main().OnShutdown(application));
    }
}

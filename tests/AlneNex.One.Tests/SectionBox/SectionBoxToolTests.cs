using AlneNex.Loader;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.SectionBox;

[Collection(RevitSession.Name)]
public class SectionBoxToolTests
{
    [Fact]
    public void The_button_answers_through_its_loader_proxy_available_only_on_a_3D_view()
    {
        var session = new UIApplication(new RevitApplication());
        var controlled = new UIControlledApplication(session);
        controlled.ControlledApplication.LogFilename = Path.Combine(Directory.CreateTempSubdirectory("AlneNexOneSectionBoxStart").FullName, "journal.0001.txt");
        new Main().OnStartup(controlled);
        var availability = (IExternalCommandAvailability)Activator.CreateInstance(
            typeof(Main).Assembly.GetType("AlneNex.One.SectionBox.ExternalCommands.AvailableIfThreeDViewOpened", throwOnError: true)!)!;

        Assert.False(availability.IsCommandAvailable(session, new CategorySet()));
        var project = new Document("Project1");
        var ui = session.OpenDocument(project);
        ui.ActiveView = project.Add(new ViewPlan { Name = "Level 1" });
        Assert.False(availability.IsCommandAvailable(session, new CategorySet()));
        ui.ActiveView = project.Add(new View3D { Name = "{3D}" });
        Assert.True(availability.IsCommandAvailable(session, new CategorySet()));
    }
}

using AlneNex.Loader;
using AlneNex.One.Tests.Start;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.SheetGen;

[Collection(RevitSession.Name)]
public class SheetGenCommandTests
{
    [Theory]
    [InlineData("AlneNex.One.SheetGen.MainCommand")]
    [InlineData("AlneNex.One.SheetGen.ViewManagerCommand")]
    public void The_sheet_and_view_managers_run_from_their_buttons_and_are_refused_without_a_licence(string command)
    {
        var uiApplication = new UIApplication(new RevitApplication { VersionNumber = "2025" });
        var application = new UIControlledApplication(uiApplication);
        application.ControlledApplication.LogFilename = Path.Combine(Directory.CreateTempSubdirectory("SheetGen").FullName, "journal.0001.txt");
        new Main().OnStartup(application);
        uiApplication.OpenDocument(new Document("Project1"));
        var button = application.GetRibbonPanels("AlneNexOne").SelectMany(panel => panel.GetItems()).OfType<PushButton>()
            .Single(b => b.ClassName == command);
        var proxy = (IExternalCommand)Activator.CreateInstance(typeof(Main).Assembly.GetType(button.ClassName, throwOnError: true)!)!;
        string message = null;

        var result = proxy.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());

        Assert.Equal(Result.Cancelled, result);
        Assert.Contains("AlneNexOne", message);
    }
}

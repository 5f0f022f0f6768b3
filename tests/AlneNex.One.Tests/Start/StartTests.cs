using System.Reflection;
using System.Runtime.Loader;
using AlneNex.Loader;
using AlneNex.Loader.Runtime;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlneNex.One.Tests.Start;

[Collection(RevitSession.Name)]
public class StartTests
{
    private static (UIControlledApplication application, string logFolder) NewSession(string versionNumber = "2025")
    {
        var uiApplication = new UIApplication(new RevitApplication { VersionNumber = versionNumber });
        var application = new UIControlledApplication(uiApplication);
        var logFolder = Directory.CreateTempSubdirectory("AlneNexOneStart").FullName;
        application.ControlledApplication.LogFilename = Path.Combine(logFolder, "journal.0001.txt");
        return (application, logFolder);
    }

    private static string ReadLog(string folder) =>
        string.Concat(Directory.GetFiles(folder, "*.log").Select(file =>
        {
            using var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete));
            return reader.ReadToEnd();
        }));

    [Fact]
    public void Startup_through_Main_runs_the_application_class_in_its_own_context_and_builds_the_ribbon_on_the_loader_proxies()
    {
        var (application, _) = NewSession();

        new Main().OnStartup(application);

        var addin = AssemblyLoadContext.All.Where(context => context != AssemblyLoadContext.Default)
            .SelectMany(context => context.Assemblies).Single(assembly => assembly.GetName().Name == "AlneNex.One");
        Assert.Equal("AlneNex.One", AssemblyLoadContext.GetLoadContext(addin)!.Name);
        Assert.Equal(new[] { "AlneNexOne" }, application.RibbonTabs);

        var loader = typeof(Main).Assembly;
        var buttons = application.GetRibbonPanels("AlneNexOne").SelectMany(panel => panel.GetItems()).OfType<PushButton>().ToList();
        Assert.Equal(28, buttons.Count);
        foreach (var button in buttons)
        {
            Assert.Equal(loader.Location, button.AssemblyName);
            Assert.True(typeof(ProxyExternalCommand).IsAssignableFrom(loader.GetType(button.ClassName)), button.ClassName);
            if (button.AvailabilityClassName.Length > 0)
                Assert.True(typeof(ProxyAvailability).IsAssignableFrom(loader.GetType(button.AvailabilityClassName)), button.AvailabilityClassName);
        }

        Assert.Equal(Result.Succeeded, new Main().OnShutdown(application));
    }

    [Fact]
    public void An_availability_class_answers_through_its_loader_proxy()
    {
        var (application, _) = NewSession();
        new Main().OnStartup(application);
        var uiApplication = new UIApplication(new RevitApplication());
        var proxy = (IExternalCommandAvailability)Activator.CreateInstance(
            typeof(Main).Assembly.GetType("AlneNex.One.Commons.Core.AvailableIfModelDocOpened", throwOnError: true)!)!;

        Assert.False(proxy.IsCommandAvailable(uiApplication, new CategorySet()));
        uiApplication.OpenDocument(new Document("Family1", isFamilyDocument: true));
        Assert.False(proxy.IsCommandAvailable(uiApplication, new CategorySet()));
        uiApplication.OpenDocument(new Document("Project1"));
        Assert.True(proxy.IsCommandAvailable(uiApplication, new CategorySet()));
    }

    [Fact]
    public void Startup_in_an_unsupported_Revit_version_fails_before_the_ribbon()
    {
        var (application, logFolder) = NewSession("2024");

        var result = new Main().OnStartup(application);

        Assert.Equal(Result.Failed, result);
        Assert.Empty(application.RibbonTabs);
        Assert.Contains("Invalid Revit version", ReadLog(logFolder));
    }
}

using AlneNex.Loader;
using Autodesk.Revit.UI;
using Xunit;

namespace AlneNex.One.Tests.Loader;

public class StartupTests
{
    [Fact]
    public void Startup_without_the_isolated_addin_shows_the_error_and_rethrows()
    {
        var application = new UIControlledApplication(new UIApplication(new Autodesk.Revit.ApplicationServices.Application()));

        Assert.Throws<FileNotFoundException>(() => new Main().OnStartup(application));
        Assert.Contains(TaskDialog.Shown, text => text.Contains("AlneNex.One.dll"));
    }
}

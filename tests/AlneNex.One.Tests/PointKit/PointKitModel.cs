using System.Globalization;
using System.Reflection;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.PointKit;
using AlneNex.One.PointKit.Core.Base.PointCloudEngine;
using AlneNex.One.PointKit.DB;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.PointClouds;
using Autodesk.Revit.UI;
using Support;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.Tests.PointKit;

/// <summary>
/// A project on the Revit stand-in with a 3D view open, in a session where PointKit has started as
/// the add-in starts it (its point cloud engine registered, its document events hooked).
/// </summary>
internal sealed class PointKitModel
{
    public UIApplication UiApp { get; } = new UIApplication(new RevitApplication());
    public Document Doc { get; } = new Document("Scan");
    public View3D View { get; }
    public UIDocument UiDoc { get; }

    public PointKitModel()
    {
        var ribbonHandler = Activator.CreateInstance(AddInType("AlneNex.One.PointKit.RibbonHandler"))!;
        ribbonHandler.GetType().GetMethod("Start")!.Invoke(ribbonHandler, new object[] { new UIControlledApplication(UiApp) });
        View = Doc.Add(new View3D { Name = "{3D}" });
        UiDoc = UiApp.OpenDocument(Doc);
        UiDoc.ActiveView = View;
    }

    public bool IsAvailable(string availabilityClass) =>
        ((IExternalCommandAvailability)Activator.CreateInstance(AddInType("AlneNex.One.PointKit.RibbonHandler+" + availabilityClass))!)
            .IsCommandAvailable(UiApp, new CategorySet());

    /// <summary>The points the cloud's selection filter lets through; none without a filter.</summary>
    public static List<(float X, float Y, float Z)> Selected(PointCloudInstance pointCloud) =>
        pointCloud.GetSelectionFilter() == null ? new List<(float X, float Y, float Z)>() : Coordinates(pointCloud.GetPoints(pointCloud.GetSelectionFilter(), 0.01, 1000));

    public Level AddLevel(string name, double elevation) => Doc.Add(new Level { Name = name, Elevation = elevation });

    /// <summary>What the level-wise selection window does when Select is pressed.</summary>
    public void SelectBetween(double firstOffset, double nextOffset, params PointCloudInstance[] pointClouds)
    {
        LevelwiseSelectionEvent.Initialize();
        var viewModel = new AlneNex.One.PointKit.ViewModels.LevelwiseSelectionViewModel(pointClouds.ToList())
        {
            FirstLevelOffset = firstOffset,
            NextLevelOffset = nextOffset
        };
        viewModel.SelectCommand.Execute(null);
    }

    /// <summary>
    /// A class of the add-in whose full name its loader proxy shares (the test sees both assemblies).
    /// </summary>
    public static Type AddInType(string fullName) => typeof(SelectionState).Assembly.GetType(fullName, throwOnError: true)!;

    /// <summary>
    /// Runs a command's work as Revit runs it once the licence check has passed (the licence
    /// stand-in refuses every check, so the ribbon path stops before the work).
    /// </summary>
    public Result RunCommand(string fullName)
    {
        var command = (ExternalCommandBase)Activator.CreateInstance(AddInType(fullName))!;
        typeof(ExternalCommandBase).GetField("_uiApp", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(command, UiApp);
        return command.Execute();
    }

    public static string TempFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "PointKitTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static string WriteFile(string name, params string[] lines)
    {
        var file = Path.Combine(TempFolder(), name);
        File.WriteAllLines(file, lines);
        return file;
    }

    /// <summary>What ImportPointCloudCommand does with the file the user picks.</summary>
    public PointCloudInstance Import(string file)
    {
        using (var transaction = new Transaction(Doc, "PointKit_CreatePC"))
        {
            transaction.Start();
            AddInstanceCommandBase.AddInstance(Doc, DBConstants.EngineIdentifier, file, Transform.Identity, true);
            transaction.Commit();
        }
        return Doc.AllElements.OfType<PointCloudInstance>().Last();
    }

    /// <summary>The points of the cloud inside the active view's section box, as the export reads them.</summary>
    public List<(float X, float Y, float Z)> ReadInBox(PointCloudInstance pointCloud, XYZ min, XYZ max)
    {
        View.SetSectionBox(new BoundingBoxXYZ { Min = min, Max = max });
        var filter = ExportPointReader.Instance.CreatePointCloudFilterBySection(pointCloud);
        return Coordinates(ExportPointReader.Instance.GetPoints(pointCloud, filter, 0.01, 90000));
    }

    public static List<(float X, float Y, float Z)> Coordinates(IEnumerable<CloudPoint> points) =>
        points.Select(p => (p.X, p.Y, p.Z)).OrderBy(p => p.X).ThenBy(p => p.Y).ThenBy(p => p.Z).ToList();

    public static List<(float X, float Y, float Z)> Coordinates(params (float X, float Y, float Z)[] points) =>
        points.OrderBy(p => p.X).ThenBy(p => p.Y).ThenBy(p => p.Z).ToList();

    /// <summary>Runs one of the export window's writers, as OnExport runs it for the extension of the chosen file.</summary>
    public static bool Write(string writer, string file, PointCollection points, PointCloudInstance pointCloud, bool exportMesh = false)
    {
        var viewModel = new AlneNex.One.PointKit.ViewModels.ExportWindowViewModel(pointCloud) { IsExportMesh = exportMesh };
        var method = typeof(AlneNex.One.PointKit.ViewModels.ExportWindowViewModel).GetMethod(writer, BindingFlags.NonPublic | BindingFlags.Instance)!;
        var arguments = method.GetParameters().Length == 2 ? new object[] { file, points } : new object[] { file, points, pointCloud.GetTransform() };
        return (bool)method.Invoke(viewModel, arguments)!;
    }

    public static string Number(double value) => value.ToString(CultureInfo.InvariantCulture);
}

using AlneNex.One.ReOrdering.Core;
using AlneNex.One.ReOrdering.Core.Models;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using SharedEvent = AlneNex.One.Commons.Core.RevitApplication;

namespace AlneNex.One.Tests.ReOrdering;

/// <summary>
/// A project on the Revit stand-in with three doors of one type, each with an empty Mark, a level
/// name and a whole-number count, placed along the x axis at 20, 0 and 10, open in a session whose
/// shared external event runs the tool's requests.
/// </summary>
internal sealed class ReOrderingModel
{
    public Document Doc { get; } = new Document("Project1");
    public UIApplication UiApp { get; } = new UIApplication(new RevitApplication());
    public UIDocument UiDoc { get; }
    public List<FamilyInstance> Doors { get; } = new();

    public ReOrderingModel()
    {
        Doc.ActiveView = Doc.Add(new ViewPlan { Name = "Level 1" });
        var category = Category.GetCategory(Doc, BuiltInCategory.OST_Doors);
        var family = Doc.Add(new Family { Name = "Door", FamilyCategory = category });
        var symbol = Doc.Add(new FamilySymbol { Name = "900", Family = family, Category = category });
        foreach (var (x, level) in new[] { (20.0, "L1"), (0.0, "L1"), (10.0, "L2") })
            Doors.Add(AddDoor(symbol, x, 0, level));
        UiDoc = UiApp.OpenDocument(Doc);
        SharedEvent.Initialize();
    }

    public FamilyInstance AddDoor(FamilySymbol symbol, double x, double y, string level)
    {
        var door = Doc.Add(new FamilyInstance
        {
            Symbol = symbol,
            BoundingBox = new BoundingBoxXYZ { Min = new XYZ(x - 1, y - 1, 0), Max = new XYZ(x + 1, y + 1, 3) },
        });
        door.AddParameter(new Parameter(BuiltInParameter.ALL_MODEL_MARK, StorageType.String, ""));
        door.AddParameter(new Parameter("Level Name", StorageType.String, level));
        door.AddParameter(new Parameter("Count", StorageType.Integer, 0));
        return door;
    }

    /// <summary>
    /// The instances of the tree the window opens on, in its order, each writing the named
    /// parameter.
    /// </summary>
    public List<Instance> Instances(string parameterName = "Mark")
    {
        var tree = new TempEntryPoint(UiDoc).GetCategoriesWithChildren(Doc);
        var instances = tree.SelectMany(c => c.Children).SelectMany(f => f.Children).SelectMany(t => t.Children).Cast<Instance>().ToList();
        foreach (var instance in instances)
            instance.SelectedParameter = instance.ParameterInfoCollection.Single(p =>
                parameterName == "Mark" ? p.Id == (long)BuiltInParameter.ALL_MODEL_MARK : p.Name == parameterName);
        return instances;
    }

    public static string Mark(Element element) => element.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString();


}

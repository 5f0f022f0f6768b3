using AlneNex.One.FamilyReviser.Handlers;
using Support;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.Tests.FamilyReviser;

/// <summary>
/// A project on the Revit stand-in with a door and a window family placed in it, open in a session
/// where the tool's shared context and external events are set up as its command does.
/// </summary>
internal sealed class FamilyReviserModel
{
    public Document Doc { get; } = new Document("Project1");
    public UIApplication UiApp { get; } = new UIApplication(new RevitApplication());
    public UIDocument UiDoc { get; }
    public Family Door { get; }
    public FamilySymbol Door900 { get; }
    public Family Window { get; }

    public FamilyReviserModel()
    {
        var doors = Category.GetCategory(Doc, BuiltInCategory.OST_Doors);
        Door = Doc.Add(new Family { Name = "Door", FamilyCategory = doors });
        Door900 = Doc.Add(new FamilySymbol { Name = "900", Family = Door });
        Doc.Add(new FamilySymbol { Name = "1000", Family = Door });
        Doc.Add(new FamilyInstance { Symbol = Door900 });
        var windows = Category.GetCategory(Doc, BuiltInCategory.OST_Windows);
        Window = Doc.Add(new Family { Name = "Window", FamilyCategory = windows });
        Doc.Add(new FamilyInstance { Symbol = Doc.Add(new FamilySymbol { Name = "W1", Family = Window }) });
        UiDoc = UiApp.OpenDocument(Doc);
        RevitContext.CurrentUiDocument = UiDoc;
        ExportEventHandler.Register();
        ImportEventHandler.Register();
        EditEventHandler.Register();
        WorkSetEventHandler.Register();
    }

    public static string TempFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "fr-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }
}

// Revit API stand-in (host program): the running Revit session's UI.
namespace Autodesk.Revit.UI
{
    public class UIApplication
    {
    }
}

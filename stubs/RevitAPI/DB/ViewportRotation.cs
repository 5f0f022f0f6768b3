// Revit API stand-in (host program): the rotation of a viewport on its sheet.
namespace Autodesk.Revit.DB
{
    public enum ViewportRotation { None = 0, Clockwise = 1, Counterclockwise = 2 }
}

// Revit API stand-in (host program): how a picked box is drawn.
namespace Autodesk.Revit.UI.Selection
{
    public enum PickBoxStyle { Crossing = 0, Enclosing = 1, Directional = 2 }
}

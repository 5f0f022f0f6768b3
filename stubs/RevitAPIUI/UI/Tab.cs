// Revit API stand-in (host program): the built-in ribbon tabs an add-in may add panels to.
namespace Autodesk.Revit.UI
{
    public enum Tab { AddIns = 0, Analyze = 1 }
}

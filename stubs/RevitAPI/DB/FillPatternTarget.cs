// Revit API stand-in (host program): whether a fill pattern is for drafting or the model.
namespace Autodesk.Revit.DB
{
    public enum FillPatternTarget { Drafting = 0, Model = 1 }
}

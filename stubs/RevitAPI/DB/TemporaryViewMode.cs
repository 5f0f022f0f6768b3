// Revit API stand-in (host program): the temporary modes of a view.
namespace Autodesk.Revit.DB
{
    public enum TemporaryViewMode { RevealHiddenElements = 0, TemporaryHideIsolate = 1, WorksharingDisplay = 2, RevealConstraints = 3, TemporaryViewProperties = 4 }
}

// Revit API stand-in (host program): the kind of a workset.
namespace Autodesk.Revit.DB
{
    public enum WorksetKind { OtherWorkset = 0, UserWorkset = 1, FamilyWorkset = 2, StandardWorkset = 3, ViewWorkset = 4 }
}

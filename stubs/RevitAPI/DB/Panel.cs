// Revit API stand-in (host program): a panel of a curtain wall.
namespace Autodesk.Revit.DB
{
    public class Panel : FamilyInstance
    {
        public bool Lockable { get; set; }
        public bool Locked { get; set; }
        public ElementId FindHostPanel() => Host?.Id ?? ElementId.InvalidElementId;
    }
}

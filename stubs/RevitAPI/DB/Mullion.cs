// Revit API stand-in (host program): a mullion of a curtain wall.
namespace Autodesk.Revit.DB
{
    public class Mullion : FamilyInstance
    {
        public bool Lockable { get; set; }
        public bool Lock { get; set; }
    }
}

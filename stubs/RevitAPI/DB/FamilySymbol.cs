// Revit API stand-in (host program): a type of a loadable family.
namespace Autodesk.Revit.DB
{
    public class FamilySymbol : ElementType
    {
        private Family family;
        public Family Family { get => family; set { family = value; if (value != null) { FamilyName = value.Name; Category ??= value.FamilyCategory; } } }
        public bool IsActive { get; private set; } = true;
        public void Activate() { IsActive = true; }
        public override ElementType Duplicate(string name) { var copy = (FamilySymbol)base.Duplicate(name); return copy; }
    }
}

// Revit API stand-in (host program): a loadable family and its types.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Family : Element
    {
        public Category FamilyCategory { get; set; }
        public ElementId FamilyCategoryId => FamilyCategory?.Id ?? ElementId.InvalidElementId;
        public bool IsEditable { get; set; } = true;
        public bool IsInPlace { get; set; }
        public bool IsUserCreated { get; set; } = true;
        public bool IsParametric { get; set; } = true;
        public bool IsOwnerFamily { get; set; }
        internal Document FamilyDocument { get; set; }

        public ISet<ElementId> GetFamilySymbolIds() =>
            new HashSet<ElementId>(Document?.AllElements.OfType<FamilySymbol>().Where(s => s.Family == this).Select(s => s.Id) ?? Enumerable.Empty<ElementId>());
    }
}

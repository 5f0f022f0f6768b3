// Revit API stand-in (host program): a placed instance of a family type.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FamilyInstance : Element
    {
        private FamilySymbol symbol;
        public FamilySymbol Symbol { get => symbol; set { symbol = value; if (value != null) { TypeId = value.Id; Category ??= value.Category; Name = value.Name; } } }
        public Element Host { get; set; }
        public FamilyInstance SuperComponent { get; set; }
        public Level Level => Document?.GetElement(LevelId) as Level;
        public XYZ HandOrientation { get; set; } = XYZ.BasisX;
        public XYZ FacingOrientation { get; set; } = XYZ.BasisY;
        public bool Mirrored { get; set; }
        public bool CanFlipFacing { get; set; }
        public bool CanFlipHand { get; set; }
        public Architecture.Room Room { get; set; }
        public Architecture.Room FromRoom { get; set; }
        public Architecture.Room ToRoom { get; set; }
        public Mechanical.Space Space { get; set; }
        public MEPModel MEPModel { get; set; }
        public ICollection<ElementId> GetSubComponentIds() =>
            Document?.AllElements.OfType<FamilyInstance>().Where(f => f.SuperComponent == this).Select(f => f.Id).ToList() ?? new List<ElementId>();
        public Transform GetTransform() => Location is LocationPoint p ? Transform.CreateTranslation(p.Point) : Transform.Identity;
        public override ElementId ChangeTypeId(ElementId typeId)
        {
            base.ChangeTypeId(typeId);
            if (Document?.GetElement(typeId) is FamilySymbol s) symbol = s;
            return typeId;
        }
        internal override bool DependsOn(Element element) => element == symbol || element == SuperComponent || base.DependsOn(element);
    }
}

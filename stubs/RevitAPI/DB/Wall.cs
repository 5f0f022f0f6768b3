// Revit API stand-in (host program): a wall.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Wall : HostObject
    {
        public WallType WallType { get => Document?.GetElement(TypeId) as WallType; set => TypeId = value?.Id ?? ElementId.InvalidElementId; }
        public double Width { get; set; }
        public bool Flipped { get; set; }
        public XYZ Orientation { get; set; } = XYZ.BasisY;
        public bool IsStackedWall { get; set; }
        /// <summary>The grid of a curtain wall; null for other walls.</summary>
        public CurtainGrid CurtainGrid => WallType?.Kind == WallKind.Curtain ? new CurtainGrid(this) : null;
        /// <summary>Stand-in: the stacked wall a member wall belongs to.</summary>
        public Wall StackedWallOwner { get; set; }
        public IList<ElementId> GetStackedWallMemberIds() =>
            Document?.AllElements.OfType<Wall>().Where(w => w.StackedWallOwner == this).Select(w => w.Id).ToList() ?? new List<ElementId>();
        public static Wall Create(Document document, Curve curve, ElementId levelId, bool structural) =>
            document.Add(new Wall { Location = new LocationCurve(curve), LevelId = levelId, Category = Category.GetCategory(document, BuiltInCategory.OST_Walls) });
    }
}

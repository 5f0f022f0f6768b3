// Revit API stand-in (host program): a filled region drawn in one view, and its type.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilledRegion : Element
    {
        private readonly List<CurveLoop> boundaries = new List<CurveLoop>();

        /// <summary>Stand-in: the line style of the boundary (InvalidElementId: the type's).</summary>
        public ElementId LineStyleId { get; private set; } = ElementId.InvalidElementId;

        public static FilledRegion Create(Document document, ElementId typeId, ElementId viewId, IList<CurveLoop> boundaries)
        {
            document.EnsureModifiable();
            if (boundaries == null || boundaries.Count == 0 || boundaries.Any(b => b.IsOpen())) throw new Exceptions.ArgumentException("The boundaries must be closed loops.");
            var region = new FilledRegion { TypeId = typeId, OwnerViewId = viewId, Category = Category.GetCategory(document, BuiltInCategory.OST_DetailComponents) };
            region.boundaries.AddRange(boundaries.Select(CurveLoop.CreateViaCopy));
            return document.Add(region);
        }

        public IList<CurveLoop> GetBoundaries() => boundaries.Select(CurveLoop.CreateViaCopy).ToList();

        public void SetLineStyleId(ElementId lineStyleId) => LineStyleId = lineStyleId;
    }

    public class FilledRegionType : ElementType { }
}

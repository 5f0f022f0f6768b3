// Revit API stand-in (host program): the base of rooms, spaces and areas.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class SpatialElement : Element
    {
        public string Number { get; set; } = string.Empty;
        public double Area { get; set; }
        public double Perimeter { get; set; }
        public Level Level => Document?.GetElement(LevelId) as Level;
        /// <summary>Stand-in: the boundary loops (the outer one first); none for an unplaced or unbounded element.</summary>
        public IList<IList<BoundarySegment>> Boundary { get; set; } = new List<IList<BoundarySegment>>();
        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options) => Boundary;
    }
}

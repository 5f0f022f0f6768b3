// Revit API stand-in (host program): a zone grouping spaces.
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Analysis
{
    public class GenericZone : Element
    {
        private readonly HashSet<ElementId> spaceIds = new HashSet<ElementId>();
        public double Area { get; set; }
        public ISet<ElementId> GetSpaceIds() => new HashSet<ElementId>(spaceIds);
        /// <summary>Stand-in helper: puts a space into the zone.</summary>
        public void AddSpace(ElementId spaceId) => spaceIds.Add(spaceId);
    }
}

// Revit API stand-in (host program): a zone made of spaces.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Analysis
{
    public class GenericZone : Element
    {
        private readonly HashSet<ElementId> spaces = new HashSet<ElementId>();
        public double Area { get; set; }
        public ISet<ElementId> GetSpaceIds() => new HashSet<ElementId>(spaces);
        public void SetSpaceIds(ISet<ElementId> spaceIds) { spaces.Clear(); spaces.UnionWith(spaceIds); }
    }
}

// Revit API stand-in (host program): the grid of a curtain wall: its panels and mullions.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CurtainGrid : APIObject
    {
        private readonly Wall wall;
        internal CurtainGrid(Wall wall) { this.wall = wall; }
        public ICollection<ElementId> GetPanelIds() =>
            wall.Document?.AllElements.OfType<Panel>().Where(p => p.Host == wall).Select(p => p.Id).ToList() ?? new List<ElementId>();
        public ICollection<ElementId> GetMullionIds() =>
            wall.Document?.AllElements.OfType<Mullion>().Where(m => m.Host == wall).Select(m => m.Id).ToList() ?? new List<ElementId>();
    }
}

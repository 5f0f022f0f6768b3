/*
 * A zone outline that adds a list of line loops, stored as set and kept apart from the inherited
 * polygon data.
 */
using AlneNex.One.GeometryLibrary;
using System.Collections.Generic;

namespace AlneNex.One.ReOrdering.Core.Models
{
    public class ZoneBoundry : ElementPolygon
    {
        private List<List<Line>> _boundingSpaces;

        public ZoneBoundry()
        {
        }

        public List<List<Line>> BoundingSpaces
        {
            get { return _boundingSpaces; }
            set { _boundingSpaces = value; }
        }
    }
}

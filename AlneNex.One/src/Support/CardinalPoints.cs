/*
 * Holds four named XYZ points that stay null until set, because the constructor does nothing.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Support
{
    class CardinalPoints
    {
        private XYZ north;
        private XYZ south;
        private XYZ east;
        private XYZ west;

        internal CardinalPoints()
        {
        }
        public XYZ North
        {
            get
            {
                return north;
            }

            set
            {
                north = value;
            }
        }
        public XYZ South
        {
            get
            {
                return south;
            }

            set
            {
                south = value;
            }
        }
        public XYZ East
        {
            get
            {
                return east;
            }

            set
            {
                east = value;
            }
        }
        public XYZ West
        {
            get
            {
                return west;
            }

            set
            {
                west = value;
            }
        }

        /// <summary>
        /// Builds a new list in the fixed order North, South, East, West on every call. Unset
        /// points go in as null, so the list always has four entries.
        /// </summary>
        public List<XYZ> ToPoints()
        {
            List<XYZ> res = new List<XYZ>();
            res.Add(North);
            res.Add(South);
            res.Add(East);
            res.Add(West);
            return res;
        }
    }
}

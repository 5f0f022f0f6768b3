/*
 * Converts a list of XYZ points to UV once, with Measurements.afjq, and then gives read-only
 * access by index and count.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Support
{
    class UVList
    {
        private readonly List<UV> points;
        public UVList(List<XYZ> XYZArray)
        {
            points = new List<UV>();
            foreach (XYZ XYZ1 in XYZArray)
            {
                points.Add(Measurements.afjq(XYZ1));
            }
        }
        /// <summary>
        /// An index outside 0 to Size-1 throws, as a List index does.
        /// </summary>
        public UV ElementAt(int i)
        {
            return points[i];
        }
        public int Size
        {
            get
            {
                return points.Count();
            }
        }
    }
}

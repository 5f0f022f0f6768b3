/*
 * Treats points as equal when LayoutSettings.Compare returns 0, and hashes each point by its
 * string form.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Support
{
    internal class XyzComparer : IEqualityComparer<XYZ>
    {
        public XyzComparer() { }

        public bool Equals(XYZ first, XYZ second)
        {
            return first.IsAlmostEqualTo(second);
        }

        public int GetHashCode(XYZ obj)
        {
            return obj.ToString().GetHashCode();
        }
    }
}

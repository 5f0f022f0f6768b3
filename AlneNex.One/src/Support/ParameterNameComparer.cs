/*
 * Treats Revit parameters as equal when their definition names match, using ordinal,
 * case-sensitive comparison. Different definitions that share a name therefore collapse into one.
 */
using System.Collections.Generic;

namespace Support
{
    internal class ParameterNameComparer : IEqualityComparer<Autodesk.Revit.DB.Parameter>
    {
        public bool Equals(Autodesk.Revit.DB.Parameter rp1, Autodesk.Revit.DB.Parameter rp2)
        {
            return rp1.Definition.Name == rp2.Definition.Name;
        }

        public int GetHashCode(Autodesk.Revit.DB.Parameter rp)
        {
            return rp.Definition.Name.GetHashCode();
        }
    }
}

/*
 * Pairs a Revit Solid with a list of XYZ vertices for later reuse.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AlneNex.One.OneFilter.ContainsFeature.Models
{
    public class CashedElement
    {
        public Solid Solid { get; set; }

        public List<XYZ> Vertices { get; set; }

    }
}

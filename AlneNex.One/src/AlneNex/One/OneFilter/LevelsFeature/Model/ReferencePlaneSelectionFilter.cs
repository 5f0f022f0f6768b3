/*
 * Lets the user pick only reference planes (written from the condition set that asks for one).
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace AlneNex.One.OneFilter.LevelsFeature.Model;

public class ReferencePlaneSelectionFilter : ISelectionFilter
{
    public bool AllowElement(Element elem) => elem is ReferencePlane;

    public bool AllowReference(Reference reference, XYZ position) => false;
}

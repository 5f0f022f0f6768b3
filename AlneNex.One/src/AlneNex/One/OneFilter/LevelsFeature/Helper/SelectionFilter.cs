/*
 * Lets a pick accept only elements whose category id equals one fixed built-in value; elements
 * with no category are rejected, and every reference is allowed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace AlneNex.One.OneFilter.LevelsFeature.Helper;

public class SelectionFilter : ISelectionFilter
{
    public bool AllowElement(Element elem)
    {
        if (elem.Category != null)
        {
            return elem.Category.Id.Value == -2000530L;
        }

        return false;
    }

    public bool AllowReference(Reference reference, XYZ position)
    {
        return true;
    }
}

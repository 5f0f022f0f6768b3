/*
 * Enables the hide-in-views button only in a project document (not a family) with at least one
 * element selected; with no open document it is unavailable.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.HideInViews.ExternalCommands;

public sealed class AvailableIfProjectElementSelected : IExternalCommandAvailability
{
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        var uiDoc = applicationData.ActiveUIDocument;
        return uiDoc != null
               && !uiDoc.Document.IsFamilyDocument
               && uiDoc.Selection.GetElementIds().Count > 0;
    }
}

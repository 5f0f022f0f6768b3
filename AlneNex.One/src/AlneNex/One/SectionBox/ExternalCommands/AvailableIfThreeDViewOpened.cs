/*
 * Enables a command only while the active view is 3D; with no open document or view, the null
 * chain compares null with ThreeD and returns false.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.SectionBox.ExternalCommands;

public sealed class AvailableIfThreeDViewOpened : IExternalCommandAvailability
{
    public bool IsCommandAvailable(UIApplication applicationData,
        CategorySet selectedCategories)
    {
        var uiDoc = applicationData.ActiveUIDocument;
        var activeView = uiDoc?.ActiveView;
        return activeView?.ViewType == ViewType.ThreeD;
    }
}

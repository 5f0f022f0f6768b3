/*
 * The availability answer of AvailableIfOpenDoc: the command is enabled whenever a document is
 * open and active, project or family alike (AvailableIfModelDocOpened is the project-only one).
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.Commons.Core
{
    public sealed partial class AvailableIfOpenDoc
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return applicationData?.ActiveUIDocument?.Document != null;
        }
    }
}

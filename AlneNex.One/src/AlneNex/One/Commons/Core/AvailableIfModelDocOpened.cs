/*
 * Enables a Revit external command only when there is an active document and it is a project
 * document rather than a family document; without an active UI document the result is false.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.Commons.Core
{
    public sealed class AvailableIfModelDocOpened : IExternalCommandAvailability
    {
        public AvailableIfModelDocOpened()
        {
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            UIDocument wingowPopup = applicationData.ActiveUIDocument;

            Document document = wingowPopup?.Document;

            if (document is not null)
            {
                return !document.IsFamilyDocument;
            }

            return false;
        }
    }
}

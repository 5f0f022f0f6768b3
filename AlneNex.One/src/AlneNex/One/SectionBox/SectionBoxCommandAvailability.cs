/*
 * Enables the command only when a document is found and a check on it returns false. The button
 * title is refreshed first on every availability query.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.SectionBox
{
    public sealed class SectionBoxCommandAvailability : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {

            UpdateSectionBoxTitle();


            UIDocument uiDocument = Support.SingletonHolder3104.ccfv(applicationData);
            // With no active UI document, this falls back to a document held elsewhere instead of
            // disabling the button at once.
            Document document = uiDocument == null ? Support.GridMonitor.ActiveDocument : Support.Singleton298.cizf(uiDocument);

            return document != null && !Support.SharedHolder387.bjso(document);
        }

        private void UpdateSectionBoxTitle()
        {
            bool state = Support.nsj.bxkg(Support.Holder1702.bojt());

            Support.nsq.bxkw(Support.mcx.bubq(), state);
        }
    }
}

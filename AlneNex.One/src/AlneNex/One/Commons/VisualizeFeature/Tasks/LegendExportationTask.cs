/*
 * Raised once a legend has been drawn: the legend was drawn inside the external event's
 * transaction, and this refreshes the active view afterwards so that it shows the new legend.
 */
using Autodesk.Revit.UI;

namespace AlneNex.One.Commons.VisualizeFeature.Tasks
{
    public class LegendExportationTask : IExternalEventHandler
    {
        public void Execute(UIApplication app)
        {
            app.ActiveUIDocument?.RefreshActiveView();
        }

        public string GetName() => nameof(LegendExportationTask);
    }
}

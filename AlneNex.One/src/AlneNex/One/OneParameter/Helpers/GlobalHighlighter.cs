/*
 * Ends the temporary hide or isolate left in the active view (written from the parameter tool's
 * window, which calls ClearIsolation when it closes). The view is changed on the add-in's external
 * event, inside a transaction, and only when a temporary isolation is on.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Core;

namespace AlneNex.Revit.Isolation
{
    public static class GlobalHighlighter
    {
        public static void ClearIsolation()
        {
            GenericExternalEventInfo.Raise(app =>
            {
                var view = app.ActiveUIDocument?.ActiveView;
                if (view == null || !view.IsTemporaryHideIsolateActive()) return;

                using var transaction = new Transaction(view.Document, nameof(ClearIsolation));
                transaction.Start();
                view.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                transaction.Commit();
            });
        }
    }
}

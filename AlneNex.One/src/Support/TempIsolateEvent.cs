/*
 * Clears any temporary hide or isolate in the active view. When isIsolate is set and the view allows it, it then
 * temporarily isolates the elements in lstEles, replacing each group with the elements
 * CategorySorting.GetTypesFromSpace returns for it. Clearing and isolating run in
 * separate transactions, so with isIsolate false the event only restores the full view. All of
 * this, including raising TaskFinished, happens only while the UseTemporaryIsolate setting is on.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.ReOrdering.Core.Utils;
using AlneNex.One.ReOrdering.Core.Utils.Delegates;

namespace Support
{
    internal sealed class TempIsolateEvent : ExternalEventInfo
    {

        private bool _isIsolate;
        private List<ElementId> _lstEles;
        public event TaskFinishedHandler TaskFinished;
        public bool isIsolate
        {
            get => this._isIsolate;
            set => this._isIsolate = value;
        }
        public List<ElementId> lstEles
        {
            get => this._lstEles;
            set => this._lstEles = value;
        }


        public TempIsolateEvent()
        {
            this.SetName("ReOrdering_IsolateElement");
        }

        public override void Execute(UIApplication app)
        {
            UIDocument uidoc = app.ActiveUIDocument;
            Document doc = uidoc.Document;
            View view = doc.ActiveView;

            // With the setting off, the event changes nothing and TaskFinished is not raised, so
            // listeners cannot wait on it here.
            if (ReOrderingAppliedStatic.Settings.UseTemporaryIsolate)
            {
                if (view.IsTemporaryHideIsolateActive())
                {
                    using (Transaction trans = new Transaction(doc, "ReOrdering_Disable Temporary Isolate"))
                    {
                        trans.Start();
                        view.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                        trans.Commit();
                    }
                }

                if (this.isIsolate && view.CanUseTemporaryVisibilityModes())
                {
                    // The transaction is named through base.GetName rather than the GetName
                    // declared in this class.
                    using (Transaction trans = new Transaction(doc, base.GetName()))
                    {
                        List<ElementId> targetElements = new List<ElementId>();
                        for (int i = 0; i < this.lstEles.Count; i++)
                        {
                            // Ids that are not groups, including ids that resolve to no element,
                            // are kept as given. For a group, only its members' ids are added, not
                            // the group's own id.
                            Group group = doc.GetElement(this.lstEles[i]) as Group;
                            if (group != null)
                            {
                                List<Element> instances = CategorySorting.GetTypesFromSpace(doc, group.Id);


                                targetElements.AddRange(instances.Select(t => t.Id));
                            }
                            else
                            {
                                targetElements.Add(this.lstEles[i]);
                            }
                        }
                        // The transaction starts only after the ids are gathered, because
                        // gathering them only reads the document.
                        trans.Start();
                        view.IsolateElementsTemporary(targetElements);
                        trans.Commit();
                    }
                }

                TaskFinishedHandler handler = this.TaskFinished;
                if (handler == null)
                {
                    return;
                }

                handler();
            }
        }

        public string GetName()
        {
            return "IsolateExternalEvent";
        }
    }
}

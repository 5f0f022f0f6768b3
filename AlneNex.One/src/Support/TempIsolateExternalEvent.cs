/*
 * Runs inside an external event to clear any temporary hide/isolate in the active view. When
 * isIsolate is set, it then temporarily isolates the elements in lstEles. Each group in lstEles is
 * replaced by its non-group members, which GetMembersRecursive finds by descending through nested
 * groups. The caller sets isIsolate and lstEles before raising the event, and TaskFinished fires
 * after a supported view has been handled.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using System.Collections.Generic;
using System.Linq;

namespace Support
{
    internal class TempIsolateExternalEvent : ExternalEventInfo
    {
        bool isolate;
        List<ElementId> elementIds;

        public TempIsolateExternalEvent()
        {
            TransactionName = "ParaManager_Isolate Element";
        }

        public bool isIsolate
        {
            get
            {
                return isolate;
            }

            set
            {
                isolate = value;
            }
        }

        /// <summary>
        /// List of elements need to be isolated
        /// </summary>
        public List<ElementId> lstEles
        {
            get
            {
                return elementIds;
            }

            set
            {
                elementIds = value;
            }
        }

        public delegate void TaskFinishedHandler();

        public event TaskFinishedHandler TaskFinished;

        /// <summary>
        /// Views of any other type are left untouched, and TaskFinished is not raised for them.
        /// Each step commits its own transaction.
        /// </summary>
        public override void Execute(UIApplication app)
        {
            Document doc = app.ActiveUIDocument.Document;
            View view = app.ActiveUIDocument.ActiveView;

            if (view.ViewType == ViewType.FloorPlan || view.ViewType == ViewType.EngineeringPlan || view.ViewType == ViewType.Elevation || view.ViewType == ViewType.CeilingPlan || view.ViewType == ViewType.Section || view.ViewType == ViewType.DrawingSheet || view.ViewType == ViewType.DraftingView || view.ViewType == ViewType.ThreeD)
            {
                // disable previous temporary isolate
                if (view.IsTemporaryHideIsolateActive())
                {
                    // This runs before isolating, so with isIsolate false the call only ends the
                    // current isolation.
                    using (var t = new Transaction(doc, "ParaManager_Isolate_Disable Temporary Isolate"))
                    {
                        var status = t.Start();

                        view.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                        var status1 = t.Commit();
                    }
                }

                // temporary isolate element
                if (isIsolate)
                {
                    // lstEles must be non-null here; when isIsolate is false it is never read.
                    using (var t = new Transaction(doc, GetName()))
                    {
                        var status = t.Start();

                        List<ElementId> lstIDs = new List<ElementId>();

                        // A group's own id is not kept; only its leaf members are isolated. Ids
                        // are not de-duplicated, so an element listed both directly and inside a
                        // group is added twice.
                        for (int i = 0; i < lstEles.Count; i++)
                        {
                            var group = doc.GetElement(lstEles[i]) as Group;
                            if (group is not null)
                            {
                                List<Element> lstInGroupGrp = GetMembersRecursive(doc, group);
                                lstIDs.AddRange(lstInGroupGrp.Select(e => e.Id));
                            }
                            else
                            {
                                lstIDs.Add(lstEles[i]);
                            }
                        }


                        view.IsolateElementsTemporary(lstIDs);
                        var status1 = t.Commit();
                    }
                }

                TaskFinishedHandler handler = TaskFinished;
                if (handler != null) handler();
            }
        }

        /// <summary>
        /// Every recursive call adds to the one list r, so the nested call's return value need not
        /// be kept. For a group G holding wall W and then group H holding door D, the result is [W,
        /// D].
        /// </summary>
        public List<Element> GetMembersRecursive(Document d, Group g, List<Element> r = null)
        {
            if (r == null) r = new List<Element>();

            foreach (var ele in g.GetMemberIds().Select((id) => d.GetElement(id)).ToList())
            {
                // This is an exact runtime type test, so only elements whose type is exactly Group
                // are descended into.
                if (ele.GetType() == typeof(Group))
                {
                    // it is a group => get members
                    List<Element> rt = GetMembersRecursive(d, ele as Group, r);
                }
                else r.Add(ele);
            }

            return r;
        }

        public string GetName()
        {
            return "IsolateExternalEvent";
        }
    }
}

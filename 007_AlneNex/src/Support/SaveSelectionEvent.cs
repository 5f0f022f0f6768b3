/*
 * Writes the element ids of the picked instances into the saved selection filter identified by
 * CurrentSelectionInfo, replacing its previous contents, inside one transaction. Instances and
 * CurrentSelectionInfo must both be set before the event runs.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.ReOrdering.Core.Models;

namespace Support
{
    internal sealed class SaveSelectionEvent : ExternalEventInfo
    {
        private IEnumerable<Instance> _instances;
        private SavedSelection _currentSelectionInfo;
        public SaveSelectionEvent()
        {
            this.SetName("ReOrdering_SaveSelection");
        }
        
        public IEnumerable<Instance> Instances
        {
            get => this._instances;
            set => this._instances = value;
        }
        public SavedSelection CurrentSelectionInfo
        {
            get => this._currentSelectionInfo;
            set => this._currentSelectionInfo = value;
        }

        public override void Execute(UIApplication app)
        {
            Document doc = app.ActiveUIDocument.Document;
            using (Transaction trans = new Transaction(doc))
            {
                TransactionStatus ts = trans.Start(this.GetName());
                // If the id does not resolve to a SelectionFilterElement, nothing is written, but
                // the transaction still commits.
                SelectionFilterElement sfe = doc.GetElement(new ElementId(this.CurrentSelectionInfo.Id)) as SelectionFilterElement;
                List<ElementId> eles = this.Instances.Select(t => t.Element.Id).ToList();

                if (sfe != null)
                {
                    sfe.SetElementIds(eles);
                }
                ts = trans.Commit();
            }
        }
    }
}

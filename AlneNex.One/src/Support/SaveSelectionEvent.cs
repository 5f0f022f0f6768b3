/*
 * Writes the element ids of the picked instances into the saved selection filter identified by
 * CurrentSelectionInfo (created under its name when it does not exist yet), replacing its previous
 * contents, inside one transaction. Instances and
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
                // A selection that does not exist yet is created under its name.
                SelectionFilterElement sfe = doc.GetElement(new ElementId(this.CurrentSelectionInfo.Id)) as SelectionFilterElement
                    ?? SelectionFilterElement.Create(doc, this.CurrentSelectionInfo.Name);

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

/*
 * Deletes from the document the saved selection whose IsSelected flag is set, then replaces the
 * contents of the filter named by CurrentSelectionInfo with the picked instances' element ids.
 * Both steps share one transaction, so they commit together. Instances, SavedSelections and
 * CurrentSelectionInfo must all be set before the event runs.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.ReOrdering.Core.Models;

namespace Support
{
    internal sealed class UpdateSelectionEvent : ExternalEventInfo
    {
        private IEnumerable<Instance> _instances;
        private IEnumerable<SavedSelection> _savedSelections;
        private SavedSelection _currentSelectionInfo;
        public UpdateSelectionEvent()
        {
            this.SetName("ReOrdering_UpdateSelection");
        }
        
        public IEnumerable<Instance> Instances
        {
            get => this._instances;
            set => this._instances = value;
        }
        public IEnumerable<SavedSelection> SavedSelections
        {
            get => this._savedSelections;
            set => this._savedSelections = value;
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
                // Only the first flagged entry is deleted. If none is flagged, nothing is removed.
                SavedSelection current = this.SavedSelections.FirstOrDefault(t => t.IsChecked);
                List<ElementId> currenteles = this.Instances.Select(t => t.Element.Id).ToList();
                //delete element in current
                if (current != null)
                {
                    ICollection<ElementId> deletedEle = doc.Delete(new ElementId(current.Id));
                }

                // The target filter is looked up after the delete, so ids are written only when
                // CurrentSelectionInfo still names a SelectionFilterElement in the document.
                SelectionFilterElement sfe = doc.GetElement(new ElementId(this.CurrentSelectionInfo.Id)) as SelectionFilterElement;

                if (sfe != null)
                {
                    sfe.SetElementIds(currenteles);
                }

                ts = trans.Commit();
            }
        }
    }
}

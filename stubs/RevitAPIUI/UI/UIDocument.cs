// Revit API stand-in (host program): an open document in the UI: its active view and the user's selection.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace Autodesk.Revit.UI
{
    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Selection.Selection(this);
        }

        public Document Document { get; }
        public UIApplication Application => Session;
        internal UIApplication Session { get; set; }
        public Selection.Selection Selection { get; }
        public bool IsValidObject => Document.IsValidObject;

        public View ActiveView
        {
            get => Document.ActiveView;
            set
            {
                if (Session != null) Session.ActivateView(value);
                else Document.ActiveView = value;
            }
        }
        public View ActiveGraphicalView { get => ActiveView; set => ActiveView = value; }

        /// <summary>Ids the last ShowElements call showed (the host would zoom to them).</summary>
        public List<ElementId> ShownElementIds { get; } = new List<ElementId>();
        /// <summary>How often RefreshActiveView was called.</summary>
        public int RefreshCount { get; private set; }

        public void ShowElements(ElementId elementId) => ShowElements(new List<ElementId> { elementId });
        public void ShowElements(Element element) => ShowElements(element.Id);
        public void ShowElements(ICollection<ElementId> elementIds) { ShownElementIds.Clear(); ShownElementIds.AddRange(elementIds); }
        public void ShowElements(ElementSet elements) => ShowElements(elements.Cast<Element>().Select(e => e.Id).ToList());
        public void RefreshActiveView() => RefreshCount++;
        public void RequestViewChange(View view) => ActiveView = view;
        public void UpdateAllOpenViews() => RefreshCount++;
        public void SaveAndClose() { Document.Save(); Document.Close(false); }

        public IList<UIView> GetOpenUIViews() =>
            Document.ActiveView == null ? new List<UIView>() : new List<UIView> { new UIView(Document.ActiveView) };
    }
}

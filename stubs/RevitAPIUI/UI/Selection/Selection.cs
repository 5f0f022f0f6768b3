// Revit API stand-in (host program): the user's selection in a document; picking throws OperationCanceledException (no user here),
// except PickBox, which answers the boxes a test queues in PickedBoxes.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        private readonly UIDocument uiDocument;
        private List<ElementId> ids = new List<ElementId>();
        internal Selection(UIDocument uiDocument) { this.uiDocument = uiDocument; }

        public ICollection<ElementId> GetElementIds() => ids.Where(id => uiDocument.Document.GetElement(id) != null).ToList();
        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            ids = elementIds.Distinct().ToList();
            uiDocument.Application?.RaiseSelectionChanged(uiDocument);
        }
        public IList<Reference> GetReferences() => GetElementIds().Select(id => new Reference(uiDocument.Document.GetElement(id))).ToList();
        public void SetReferences(IList<Reference> references) => SetElementIds(references.Select(r => r.ElementId).ToList());

        private static Exceptions.OperationCanceledException Cancelled() => new Exceptions.OperationCanceledException("The user aborted the pick operation.");
        public Reference PickObject(ObjectType objectType) => throw Cancelled();
        public Reference PickObject(ObjectType objectType, string statusPrompt) => throw Cancelled();
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter) => throw Cancelled();
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt) => throw Cancelled();
        public IList<Reference> PickObjects(ObjectType objectType) => throw Cancelled();
        public IList<Reference> PickObjects(ObjectType objectType, string statusPrompt) => throw Cancelled();
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter) => throw Cancelled();
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt) => throw Cancelled();
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt, IList<Reference> pPreSelected) => throw Cancelled();
        public IList<Element> PickElementsByRectangle() => throw Cancelled();
        public IList<Element> PickElementsByRectangle(string statusPrompt) => throw Cancelled();
        public IList<Element> PickElementsByRectangle(ISelectionFilter selectionFilter) => throw Cancelled();
        public IList<Element> PickElementsByRectangle(ISelectionFilter selectionFilter, string statusPrompt) => throw Cancelled();
        public XYZ PickPoint() => throw Cancelled();
        public XYZ PickPoint(string statusPrompt) => throw Cancelled();
        public XYZ PickPoint(ObjectSnapTypes snapSettings, string statusPrompt) => throw Cancelled();
        /// <summary>Stand-in helper: the boxes the user draws, in order, for PickBox to answer; with none left, the pick is cancelled.</summary>
        public Queue<PickedBox> PickedBoxes { get; } = new Queue<PickedBox>();
        public PickedBox PickBox(PickBoxStyle style) => PickedBoxes.Count > 0 ? PickedBoxes.Dequeue() : throw Cancelled();
        public PickedBox PickBox(PickBoxStyle style, string statusPrompt) => PickBox(style);
    }
}

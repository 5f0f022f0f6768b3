// Revit API stand-in (host program): a saved selection of elements.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class SelectionFilterElement : FilterElement
    {
        private readonly HashSet<ElementId> ids = new HashSet<ElementId>();
        public ICollection<ElementId> GetElementIds() => ids.ToList();
        public void SetElementIds(ICollection<ElementId> elementIds) { ids.Clear(); ids.UnionWith(elementIds); }
        public void AddSet(ICollection<ElementId> elementIds) => ids.UnionWith(elementIds);
        public void AddSingle(ElementId elementId) => ids.Add(elementId);
        public void RemoveSet(ICollection<ElementId> elementIds) => ids.ExceptWith(elementIds);
        public void RemoveSingle(ElementId elementId) => ids.Remove(elementId);
        public void Clear() => ids.Clear();
        public bool Contains(ElementId elementId) => ids.Contains(elementId);
        public int GetElementCount() => ids.Count;
        public bool IsEmpty() => ids.Count == 0;

        public static SelectionFilterElement Create(Document document, string name)
        {
            if (!IsNameUnique(document, name)) throw new Exceptions.ArgumentException("The name is already in use.");
            return document.Add(new SelectionFilterElement { Name = name });
        }
    }
}

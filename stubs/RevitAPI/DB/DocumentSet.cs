// Revit API stand-in (host program): the open documents of a session.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DocumentSet : APIObject, IEnumerable
    {
        private readonly List<Document> items = new List<Document>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Insert(Document item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public bool Erase(Document item) => items.Remove(item);
        public bool Contains(Document item) => items.Contains(item);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

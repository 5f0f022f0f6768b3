// Revit API stand-in (host program): a set of views.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ViewSet : APIObject, IEnumerable
    {
        private readonly List<View> items = new List<View>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Insert(View item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public bool Erase(View item) => items.Remove(item);
        public bool Contains(View item) => items.Contains(item);
        public void Clear() => items.Clear();
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

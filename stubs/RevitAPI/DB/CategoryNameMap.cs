// Revit API stand-in (host program): categories by name (sub-categories of a category).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CategoryNameMap : APIObject, IEnumerable
    {
        private readonly Dictionary<string, Category> items = new Dictionary<string, Category>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Contains(string key) => items.ContainsKey(key);
        public bool Insert(string key, Category item) { if (items.ContainsKey(key)) return false; items[key] = item; return true; }
        public bool Erase(string key) => items.Remove(key);
        public Category get_Item(string key) => items.TryGetValue(key, out var c) ? c : null;
        public IEnumerator GetEnumerator() => items.Values.GetEnumerator();
    }
}

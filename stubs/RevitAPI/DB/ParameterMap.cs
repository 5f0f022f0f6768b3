// Revit API stand-in (host program): the parameters of an element by name.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ParameterMap : APIObject, IEnumerable
    {
        private readonly Dictionary<string, Parameter> items = new Dictionary<string, Parameter>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Contains(string key) => items.ContainsKey(key);
        public bool Insert(string key, Parameter item) { if (items.ContainsKey(key)) return false; items[key] = item; return true; }
        public Parameter get_Item(string key) => items.TryGetValue(key, out var p) ? p : null;
        public IEnumerator GetEnumerator() => items.Values.GetEnumerator();
    }
}

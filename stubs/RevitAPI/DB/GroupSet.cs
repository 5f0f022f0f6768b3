// Revit API stand-in (host program): a set of groups.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class GroupSet : APIObject, IEnumerable
    {
        private readonly List<Group> items = new List<Group>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Insert(Group item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

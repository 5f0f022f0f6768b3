// Revit API stand-in (host program): the types of a family document.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FamilyTypeSet : APIObject, IEnumerable
    {
        private readonly List<FamilyType> items = new List<FamilyType>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Insert(FamilyType item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public bool Erase(FamilyType item) => items.Remove(item);
        public bool Contains(FamilyType item) => items.Contains(item);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

// Revit API stand-in (host program): a set of family parameters.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FamilyParameterSet : APIObject, IEnumerable
    {
        private readonly List<FamilyParameter> items = new List<FamilyParameter>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Insert(FamilyParameter item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public bool Contains(FamilyParameter item) => items.Contains(item);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

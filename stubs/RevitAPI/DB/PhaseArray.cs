// Revit API stand-in (host program): the phases of a document in order.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class PhaseArray : APIObject, IEnumerable
    {
        private readonly List<Phase> items = new List<Phase>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(Phase item) => items.Add(item);
        public Phase get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

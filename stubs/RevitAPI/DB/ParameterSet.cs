// Revit API stand-in (host program): a set of parameters.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ParameterSet : APIObject, IEnumerable
    {
        private readonly List<Parameter> items = new List<Parameter>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Insert(Parameter item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public bool Contains(Parameter item) => items.Contains(item);
        public void Clear() => items.Clear();
        public ParameterSetIterator ForwardIterator() => new ParameterSetIterator(items);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ParameterSetIterator : IEnumerator
    {
        private readonly IEnumerator inner;
        internal ParameterSetIterator(IEnumerable items) { inner = items.GetEnumerator(); }
        public object Current => inner.Current;
        public bool MoveNext() => inner.MoveNext();
        public void Reset() => inner.Reset();
    }
}

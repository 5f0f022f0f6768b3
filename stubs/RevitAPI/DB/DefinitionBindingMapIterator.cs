// Revit API stand-in (host program): walks a binding map: Key is the definition, Current the binding.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DefinitionBindingMapIterator : APIObject, IEnumerator
    {
        private readonly List<KeyValuePair<Definition, Binding>> items;
        private int index = -1;
        internal DefinitionBindingMapIterator(List<KeyValuePair<Definition, Binding>> items) { this.items = new List<KeyValuePair<Definition, Binding>>(items); }
        public Definition Key => items[index].Key;
        public object Current => items[index].Value;
        public bool MoveNext() => ++index < items.Count;
        public void Reset() { index = -1; }
    }
}

// Revit API stand-in (host program): the project parameters of a document and their bindings.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class DefinitionBindingMap : APIObject, IEnumerable
    {
        protected readonly List<KeyValuePair<Definition, Binding>> items = new List<KeyValuePair<Definition, Binding>>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Contains(Definition key) => items.Any(i => i.Key.Name == key.Name);
        public Binding get_Item(Definition key) => items.FirstOrDefault(i => i.Key.Name == key.Name).Value;
        public bool Insert(Definition key, Binding item) => Insert(key, item, key.GetGroupTypeId());
        public bool Insert(Definition key, Binding item, ForgeTypeId groupTypeId)
        {
            if (Contains(key)) return false;
            items.Add(new KeyValuePair<Definition, Binding>(key, item));
            return true;
        }
        public bool ReInsert(Definition key, Binding item) => ReInsert(key, item, key.GetGroupTypeId());
        public bool ReInsert(Definition key, Binding item, ForgeTypeId groupTypeId)
        {
            var index = items.FindIndex(i => i.Key.Name == key.Name);
            if (index < 0) return false;
            items[index] = new KeyValuePair<Definition, Binding>(items[index].Key, item);
            return true;
        }
        public bool Remove(Definition key) => items.RemoveAll(i => i.Key.Name == key.Name) > 0;
        public DefinitionBindingMapIterator ForwardIterator() => new DefinitionBindingMapIterator(items);
        public IEnumerator GetEnumerator() => items.Select(i => i.Value).GetEnumerator();
    }
}

// Revit API stand-in (host program): the groups of a shared parameter file.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class DefinitionGroups : APIObject, IEnumerable
    {
        private readonly DefinitionFile file;
        private readonly List<DefinitionGroup> items = new List<DefinitionGroup>();
        internal DefinitionGroups(DefinitionFile file) { this.file = file; }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public DefinitionGroup get_Item(string name) => items.FirstOrDefault(g => g.Name == name);
        public bool Contains(DefinitionGroup definitionGroup) => items.Contains(definitionGroup);
        public DefinitionGroup Create(string name) => Create(name, true);
        internal DefinitionGroup Create(string name, bool save)
        {
            if (get_Item(name) != null) throw new Exceptions.ArgumentException("The group name is already in use.");
            var group = new DefinitionGroup(file, name);
            items.Add(group);
            if (save) file.Save();
            return group;
        }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

// Revit API stand-in (host program): the parameter definitions of a shared parameter group.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Definitions : APIObject, IEnumerable
    {
        private readonly DefinitionFile file;
        private readonly DefinitionGroup group;
        private readonly List<Definition> items = new List<Definition>();
        internal Definitions(DefinitionFile file, DefinitionGroup group) { this.file = file; this.group = group; }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public Definition get_Item(string name) => items.FirstOrDefault(d => d.Name == name);
        public bool Contains(Definition definition) => items.Contains(definition);
        public Definition Create(ExternalDefinitionCreationOptions option) => Add(option, true);
        internal Definition Add(ExternalDefinitionCreationOptions option, bool save)
        {
            if (get_Item(option.Name) != null) throw new Exceptions.ArgumentException("The parameter name is already in use in this group.");
            var definition = new ExternalDefinition(option.Name, option.GetDataType(), option.GUID == Guid.Empty ? Guid.NewGuid() : option.GUID)
            {
                OwnerGroup = group, Visible = option.Visible, Description = option.Description ?? string.Empty,
                UserModifiable = option.UserModifiable, HideWhenNoValue = option.HideWhenNoValue,
            };
            items.Add(definition);
            if (save) file.Save();
            return definition;
        }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

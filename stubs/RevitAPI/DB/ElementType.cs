// Revit API stand-in (host program): the base of element types (family symbols, view family types, ...).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        public virtual string FamilyName { get; set; } = string.Empty;
        public bool CanBeDeleted { get; set; } = true;
        public bool CanBeRenamed { get; set; } = true;
        public bool CanBeCopied { get; set; } = true;
        /// <summary>Stand-in: the group that Document.GetDefaultElementTypeId looks for.</summary>
        public ElementTypeGroup TypeGroup { get; set; } = ElementTypeGroup.None;

        public virtual ElementType Duplicate(string name)
        {
            if (Document != null && Document.AllElements.OfType<ElementType>().Any(t => t.GetType() == GetType() && t.Category?.Id == Category?.Id && t.FamilyName == FamilyName && t.Name == name))
                throw new Exceptions.ArgumentException("The name is already in use for this element type.");
            var copy = (ElementType)CloneElement();
            copy.Name = name;
            return Document != null ? Document.Add(copy) : copy;
        }

        public ICollection<ElementId> GetSimilarTypes() => Document == null ? new List<ElementId>() :
            Document.AllElements.OfType<ElementType>().Where(t => t.GetType() == GetType() && t.Category?.Id == Category?.Id).Select(t => t.Id).ToList();
    }
}

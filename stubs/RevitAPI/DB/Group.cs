// Revit API stand-in (host program): a group of elements.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Group : Element
    {
        private readonly List<ElementId> members = new List<ElementId>();
        public GroupType GroupType { get => Document?.GetElement(TypeId) as GroupType; set => TypeId = value?.Id ?? ElementId.InvalidElementId; }
        public bool IsAttached { get; set; }
        public ElementId AttachedParentId { get; set; } = ElementId.InvalidElementId;

        public IList<ElementId> GetMemberIds() => members.ToList();

        /// <summary>Stand-in helper: makes the element a member of this group.</summary>
        public void AddMember(Element element) { if (!members.Contains(element.Id)) members.Add(element.Id); element.GroupId = Id; }

        public ICollection<ElementId> UngroupMembers()
        {
            var ids = members.ToList();
            foreach (var id in ids) if (Document?.GetElement(id) is Element e) e.GroupId = ElementId.InvalidElementId;
            members.Clear();
            Document?.Delete(Id);
            return ids;
        }
    }
}

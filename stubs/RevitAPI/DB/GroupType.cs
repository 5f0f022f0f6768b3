// Revit API stand-in (host program): the type of groups.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class GroupType : ElementType
    {
        public GroupSet Groups
        {
            get
            {
                var set = new GroupSet();
                if (Document != null) foreach (var g in Document.AllElements.OfType<Group>().Where(g => g.TypeId == Id)) set.Insert(g);
                return set;
            }
        }
    }
}

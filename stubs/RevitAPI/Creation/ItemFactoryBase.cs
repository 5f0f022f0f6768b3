// Revit API stand-in (host program): the base of the document factories.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class ItemFactoryBase
    {
        protected ItemFactoryBase(DB.Document document) { Owner = document; }
        internal DB.Document Owner { get; }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, View specView) =>
            Place(new FamilyInstance { Symbol = symbol, Location = new LocationPoint(location), OwnerViewId = specView?.Id ?? ElementId.InvalidElementId });

        public DetailCurve NewDetailCurve(View view, Curve geometryCurve) =>
            Owner.Add(new DetailLine { Location = new LocationCurve(geometryCurve), OwnerViewId = view.Id, Category = Category.GetCategory(Owner, BuiltInCategory.OST_Lines) });

        public Group NewGroup(System.Collections.Generic.ICollection<ElementId> elementIds)
        {
            var type = Owner.Add(new GroupType { Name = "Group " + (System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<GroupType>(Owner.AllElements)) + 1), Category = Category.GetCategory(Owner, BuiltInCategory.OST_IOSModelGroups) });
            var group = Owner.Add(new Group { Name = type.Name, TypeId = type.Id, Category = type.Category });
            foreach (var id in elementIds) if (Owner.GetElement(id) is Element e) group.AddMember(e);
            return group;
        }

        protected FamilyInstance Place(FamilyInstance instance)
        {
            Owner.EnsureModifiable();
            return Owner.Add(instance);
        }
    }
}

// Revit API stand-in (host program): a section, elevation, callout or detail view.
namespace Autodesk.Revit.DB
{
    public class ViewSection : View
    {
        public ViewSection() : base(ViewType.Section) { }
        // As in Revit, the box's transform places the view: BasisX right, BasisY up, BasisZ towards the viewer.
        public static ViewSection CreateSection(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox) =>
            document.Add(new ViewSection { TypeId = viewFamilyTypeId, CropBox = sectionBox, Name = "Section", Category = Category.GetCategory(document, BuiltInCategory.OST_Views),
                Origin = sectionBox.Transform.Origin, RightDirection = sectionBox.Transform.BasisX, UpDirection = sectionBox.Transform.BasisY, ViewDirection = sectionBox.Transform.BasisZ });
        public static ViewSection CreateDetail(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox) =>
            document.Add(new ViewSection { ViewType = ViewType.Detail, TypeId = viewFamilyTypeId, CropBox = sectionBox, Name = "Detail", Category = Category.GetCategory(document, BuiltInCategory.OST_Views) });
        public static View CreateCallout(Document document, ElementId parentViewId, ElementId viewFamilyTypeId, XYZ point1, XYZ point2) =>
            document.Add(new ViewSection { ViewType = ViewType.Detail, TypeId = viewFamilyTypeId, PrimaryViewId = ElementId.InvalidElementId, Name = "Callout", CropBox = new BoundingBoxXYZ { Min = point1, Max = point2 }, Category = Category.GetCategory(document, BuiltInCategory.OST_Views) });
    }
}

// Revit API stand-in (host program): a drafting view.
namespace Autodesk.Revit.DB
{
    public class ViewDrafting : View
    {
        public ViewDrafting() : base(ViewType.DraftingView) { }
        public static ViewDrafting Create(Document document, ElementId viewFamilyTypeId) =>
            document.Add(new ViewDrafting { TypeId = viewFamilyTypeId, Name = "Drafting 1", Category = Category.GetCategory(document, BuiltInCategory.OST_Views) });
    }
}

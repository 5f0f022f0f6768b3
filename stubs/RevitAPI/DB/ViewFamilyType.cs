// Revit API stand-in (host program): a type of views of one view family.
namespace Autodesk.Revit.DB
{
    public class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily { get; set; }
        public ElementId DefaultTemplateId { get; set; } = ElementId.InvalidElementId;
    }
}

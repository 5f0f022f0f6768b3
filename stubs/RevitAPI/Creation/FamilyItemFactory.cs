// Revit API stand-in (host program): the factory of family elements (document.FamilyCreate).
namespace Autodesk.Revit.Creation
{
    public class FamilyItemFactory : ItemFactoryBase
    {
        internal FamilyItemFactory(DB.Document document) : base(document) { }
    }
}

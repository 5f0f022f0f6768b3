// Revit API stand-in (host program): the session's factory of API objects.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public CategorySet NewCategorySet() => new CategorySet();
        public ElementSet NewElementSet() => new ElementSet();
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);
        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding(categorySet);
        public XYZ NewXYZ(double x, double y, double z) => new XYZ(x, y, z);
    }
}

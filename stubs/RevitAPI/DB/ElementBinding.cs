// Revit API stand-in (host program): a binding to a set of categories.
namespace Autodesk.Revit.DB
{
    public abstract class ElementBinding : Binding
    {
        protected ElementBinding() { }
        protected ElementBinding(CategorySet categories) { Categories = categories; }
        public CategorySet Categories { get; set; } = new CategorySet();
    }
}

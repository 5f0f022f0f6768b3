/*
 * A category a shared parameter of the family type kind is limited to, as the shared parameter
 * editor lists it, and the wrapper the category picker may hand a category in. Written from their
 * callers.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.ParaManager
{
    public class BuiltInCategoryItem
    {
        public BuiltInCategoryItem(BuiltInCategory category)
        {
            Category = category;
        }

        public BuiltInCategory Category { get; }

        public string Name => LabelUtils.GetLabelFor(Category);

        public override string ToString() => Name;

        public static implicit operator BuiltInCategory(BuiltInCategoryItem item) => item.Category;
    }
}

namespace AlneNex.One.ParaManager.Utils
{
    public class Wrapper<T>
    {
        private readonly T _wrapped;

        public Wrapper(T wrapped)
        {
            _wrapped = wrapped;
        }

        public T WrappedObject() => _wrapped;
    }
}

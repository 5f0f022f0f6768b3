// Revit API stand-in (host program): an element category; the built-in ones live in document.Settings.Categories.
using System.Linq;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    public class Category : APIObject
    {
        /// <summary>Stand-in: a category (usually made by Categories for a built-in category or by NewSubcategory).</summary>
        public Category(ElementId id, string name, CategoryType categoryType = CategoryType.Model)
        {
            Id = id;
            Name = name;
            CategoryType = categoryType;
        }

        public ElementId Id { get; }
        public string Name { get; set; }
        public CategoryType CategoryType { get; set; }
        public Category Parent { get; internal set; }
        public CategoryNameMap SubCategories { get; } = new CategoryNameMap();
        public BuiltInCategory BuiltInCategory => System.Enum.IsDefined(typeof(BuiltInCategory), Id.Value) ? (BuiltInCategory)Id.Value : BuiltInCategory.INVALID;
        public bool AllowsBoundParameters { get; set; } = true;
        public bool CanAddSubcategory { get; set; } = true;
        public bool IsCuttable { get; set; }
        public bool IsTagCategory => Name.EndsWith("Tags");
        public bool IsVisibleInUI { get; set; } = true;
        public bool HasMaterialQuantities { get; set; }
        public Color LineColor { get; set; } = new Color(0, 0, 0);
        public Material Material { get; set; }
        public int? GetLineWeight(GraphicsStyleType graphicsStyleType) => 1;
        /// <summary>Stand-in: the category's style element of the kind, added to its document on first request.</summary>
        public GraphicsStyle GetGraphicsStyle(GraphicsStyleType graphicsStyleType) =>
            Document == null ? null : styles.TryGetValue(graphicsStyleType, out var style) ? style
                : styles[graphicsStyleType] = Document.Add(new GraphicsStyle { Name = Name, GraphicsStyleCategory = this, GraphicsStyleType = graphicsStyleType });

        /// <summary>Stand-in: the document whose settings hold the category.</summary>
        internal Document Document { get; set; }
        private readonly System.Collections.Generic.Dictionary<GraphicsStyleType, GraphicsStyle> styles = new System.Collections.Generic.Dictionary<GraphicsStyleType, GraphicsStyle>();

        public static Category GetCategory(Document document, BuiltInCategory categoryId) => document.Settings.Categories.get_Item(categoryId);
        public static Category GetCategory(Document document, ElementId categoryId) =>
            document.Settings.Categories.Cast<Category>().SelectMany(c => new[] { c }.Concat(c.SubCategories.Cast<Category>())).FirstOrDefault(c => c.Id == categoryId);
        public static bool IsBuiltInCategory(ElementId categoryId) => categoryId != null && System.Enum.IsDefined(typeof(BuiltInCategory), categoryId.Value) && categoryId.Value != -1;
        public static bool IsBuiltInCategory(ForgeTypeId categoryTypeId) => GetBuiltInCategory(categoryTypeId) != BuiltInCategory.INVALID;
        public static ForgeTypeId GetBuiltInCategoryTypeId(BuiltInCategory categoryId) =>
            new ForgeTypeId("autodesk.revit.category.family:" + categoryId.ToString().Replace("OST_", string.Empty) + "-1.0.0");
        public static BuiltInCategory GetBuiltInCategory(ForgeTypeId categoryTypeId)
        {
            foreach (BuiltInCategory bic in System.Enum.GetValues(typeof(BuiltInCategory)))
                if (bic != BuiltInCategory.INVALID && GetBuiltInCategoryTypeId(bic) == categoryTypeId) return bic;
            return BuiltInCategory.INVALID;
        }

        /// <summary>The display name Revit gives a built-in category: the enum name without OST_, words split.</summary>
        internal static string DisplayName(BuiltInCategory category) =>
            Regex.Replace(category.ToString().Replace("OST_", string.Empty).Replace("_", " "), "(?<=[a-z])(?=[A-Z])", " ");

        public override bool Equals(object obj) => obj is Category c && c.Id == Id;
        public override int GetHashCode() => Id.GetHashCode();
    }
}

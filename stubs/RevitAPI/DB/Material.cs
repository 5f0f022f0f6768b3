// Revit API stand-in (host program): a material.
namespace Autodesk.Revit.DB
{
    public class Material : Element
    {
        public Color Color { get; set; } = new Color(127, 127, 127);
        public int Transparency { get; set; }
        public string MaterialClass { get; set; } = string.Empty;
        public static ElementId Create(Document document, string name) => document.Add(new Material { Name = name, Category = Category.GetCategory(document, BuiltInCategory.OST_Materials) }).Id;
    }
}

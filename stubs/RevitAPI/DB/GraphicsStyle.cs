// Revit API stand-in (host program): a line or projection style of a category.
namespace Autodesk.Revit.DB
{
    public class GraphicsStyle : Element
    {
        public Category GraphicsStyleCategory { get; set; }
        public GraphicsStyleType GraphicsStyleType { get; set; } = GraphicsStyleType.Projection;
    }

    public enum GraphicsStyleType { Projection = 1, Cut = 2 }
}

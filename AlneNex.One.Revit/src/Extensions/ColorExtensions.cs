/*
 * A System.Drawing colour (as spreadsheet cells give it) as a Revit colour.
 */
namespace AlneNex.One.Revit.Extensions
{
    public static class ColorExtensions
    {
        public static Autodesk.Revit.DB.Color ToRevitColor(this System.Drawing.Color color) => new Autodesk.Revit.DB.Color(color.R, color.G, color.B);
    }
}

/*
 * Turns a WPF colour into the host's colour; the alpha channel has no counterpart there and is
 * dropped.
 */
namespace AlneNex.One.ReOrdering.Core.Extensions;

public static class ColorExtensions
{
    public static Autodesk.Revit.DB.Color ToRevitColor(this System.Windows.Media.Color color) =>
        new Autodesk.Revit.DB.Color(color.R, color.G, color.B);
}

/*
 * Mutable hue, saturation and lightness triple; ChangeLightness changes the struct in place, so
 * calling it on a copy leaves the original unchanged.
 */
namespace AlneNex.One.ReOrdering.Core.VisualizeFeature.Models;

public struct HslColor
{
    public HslColor(double h, double s, double l)
    {
        Hue = h;
        Saturation = s;
        Lighness = l;

    }
    public void ChangeLightness(double newval) => Lighness = newval;
    public double Hue { get; set; }
    public double Saturation { get; set; }
    public double Lighness { get; set; }
}

/*
 * Mutable hue, saturation and lightness value; because this is a struct, ChangeLightness on a copy
 * leaves the original unchanged.
 */
namespace AlneNex.One.OneFilter.VisualizeFeature.Models
{
    public struct HslColor
    {
        public double Hue { get; set; }
        public double Saturation { get; set; }
        public double Lighness { get; set; }

        public HslColor(double h, double s, double l)
        {
            Hue = h;
            Saturation = s;
            Lighness = l;
        }
        public void ChangeLightness(double newval)
        {
            Lighness = newval;
        }
    }
}

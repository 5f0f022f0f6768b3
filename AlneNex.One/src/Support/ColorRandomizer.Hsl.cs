/*
 * The rest of ColorRandomizer: a random lightness within a range, an item's colour as HSL, and the
 * colour a gradient brush shows at a ratio along its stops.
 */
using System.Linq;
using System.Windows.Media;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.Models;

namespace Support
{
    partial class ColorRandomizer
    {
        /// <summary>
        /// A value from min (inclusive) towards max.
        /// </summary>
        private static double getLightness(double min, double max) => Random.NextDouble() * (max - min) + min;

        private HslColor ToHslColor(IColorable item) => ConverRgbToHsl(item.Color.A, item.Color.R, item.Color.G, item.Color.B);
    }

    internal static class GradientBrushExtensions
    {
        /// <summary>
        /// The colour between the two stops around the ratio, mixed by where the ratio lies between
        /// them; before the first stop or after the last one, that stop's colour.
        /// </summary>
        internal static Color GetColorAtRatio(this GradientBrush brush, double ratio)
        {
            var stops = brush.GradientStops.OrderBy(s => s.Offset).ToList();
            if (stops.Count == 0) return Colors.White;
            var before = stops.LastOrDefault(s => s.Offset <= ratio) ?? stops[0];
            var after = stops.FirstOrDefault(s => s.Offset >= ratio) ?? stops[stops.Count - 1];
            double t = after.Offset > before.Offset ? (ratio - before.Offset) / (after.Offset - before.Offset) : 0;
            byte Mix(byte a, byte b) => (byte)(a + (b - a) * t);
            return Color.FromArgb(Mix(before.Color.A, after.Color.A), Mix(before.Color.R, after.Color.R), Mix(before.Color.G, after.Color.G), Mix(before.Color.B, after.Color.B));
        }
    }
}

/*
 * The point densities the export window offers, by the names of ExportPointDensity.
 */
using AlneNex.One.PointKit.Enums;

namespace AlneNex.One.PointKit.Models
{
    public static class PointDensityOptions
    {
        public static readonly string High = nameof(ExportPointDensity.High);
        public static readonly string Medium = nameof(ExportPointDensity.Medium);
        public static readonly string Low = nameof(ExportPointDensity.Low);
    }
}

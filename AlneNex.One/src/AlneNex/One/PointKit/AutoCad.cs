/*
 * Colours of a point cloud as AutoCAD drawings take them. A cloud point's colour holds red in bits
 * 0-7, green in bits 8-15 and blue in bits 16-23, as PointCloudAccessBase packs it.
 */
using System.Drawing;

namespace AlneNex.One.PointKit
{
    internal static class AutoCad
    {
        internal static Color ToColor(int color)
        {
            return Color.FromArgb(color & 0xFF, (color >> 8) & 0xFF, (color >> 16) & 0xFF);
        }
    }
}

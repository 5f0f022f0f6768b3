/*
 * Static holders for reset parameters and colours, read and written process-wide.
 */
namespace Support {
    using System.Drawing;
    internal sealed class ResetParameterList
    {
        internal static System.Collections.Generic.IEnumerable<AlneNex.One.ReOrdering.Core.Models.ResetParameter> Items;
    }
    internal sealed class ColorPaletteList
    {
        /// <summary>
        /// Color here is System.Drawing.Color, from the using directive.
        /// </summary>
        internal static System.Collections.Generic.IList<Color> Items;
    }
}

/*
 * Orders IColorable items by the text of their sorting value, so numbers sort as strings: "10" comes before
 * "9".
 */
using System.Collections.Generic;
using AlneNex.One.Commons.VisualizeFeature.Models;

namespace Support
{
    internal sealed class ColorableComparer2 : IComparer<IColorable>
    {
        public int Compare(IColorable x, IColorable y)
        {
            return string.Compare(x.SortingValue.ToString(), y.SortingValue.ToString());
        }

    }
}

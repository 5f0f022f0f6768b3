/*
 * Orders colourable items by the first run of digits in their sorting values (as text) and falls
 * back to plain string comparison when either has none.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AlneNex.One.Commons.VisualizeFeature.Models;

namespace Support;

internal class ColorableComparer : IComparer<IColorable>
{
    public ColorableComparer()
    {
    }

    public int Compare(IColorable x, IColorable y)
    {
        Regex regex = new("(\\d+)");
        var xMatch = regex.Match(x.SortingValue.ToString().ToLower());
        var yMatch = regex.Match(y.SortingValue.ToString().ToLower());

        // Used only when both names contain digits. For example, "Level 2" sorts before "Level 10"
        // because 2 < 10, and "A1" ties with "B1".
        if (xMatch.Success && yMatch.Success)
        {
            var xNumber = int.Parse(xMatch.Groups[1].ToString());
            var yNumber = int.Parse(yMatch.Groups[1].ToString());

            return xNumber.CompareTo(yNumber);
        }

        return string.Compare(x.SortingValue.ToString(), y.SortingValue.ToString());
    }
}

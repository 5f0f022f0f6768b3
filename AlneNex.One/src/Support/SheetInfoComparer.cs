/*
 * Sorts SheetInfo items by sheet number, both through the non-generic and the generic comparer
 * interfaces. Each uses the same rule.
 */
using AlneNex.One.SheetGen;
using AlneNex.One.Commons.Helpers;
using System.Collections;
using System.Collections.Generic;

namespace Support;

class SheetInfoComparer : IComparer, IComparer<SheetInfo>
{
    /// <summary>
    /// True gives ascending order. False reverses every result.
    /// </summary>
    private readonly bool _direction;

    public SheetInfoComparer(bool direction)
    {
        _direction = direction;
    }

    public int Compare(object x, object y)
    {
        var sheetX = (SheetInfo)x;
        var sheetY = (SheetInfo)y;

        // A null number counts as the empty string, so it sorts first when ascending.
        var sheetNumberX = sheetX.SheetNumber ?? "";
        var sheetNumberY = sheetY.SheetNumber ?? "";

        // Numbers compare as text, so "A10" comes before "A2".
        return (_direction ? 1 : -1) * string.Compare(sheetNumberX, sheetNumberY);
    }

    public int Compare(SheetInfo x, SheetInfo y)
    {
        var sheetNumberX = x.SheetNumber ?? "";
        var sheetNumberY = y.SheetNumber ?? "";

        return (_direction ? 1 : -1) * string.Compare(sheetNumberX, sheetNumberY);
    }
}

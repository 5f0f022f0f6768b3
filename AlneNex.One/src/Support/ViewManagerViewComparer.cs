/*
 * Sorts views by a column key given as a string. The non-generic Compare handles two fixed keys,
 * the view name and the view type string. Any other key, and every key in the generic Compare, is
 * looked up as a view parameter whose Title matches, then compared by its string value.
 */
using System.Collections;
using AlneNex.One.SheetGen;
using AlneNex.One.Commons.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Support;
/// <summary>
/// This comparer can compare different properties of view
/// </summary>
class ViewManagerViewComparer : IComparer, IComparer<ViewManagerView>
{
    private readonly bool _direction;

    /// <summary>
    /// Either a fixed key or a parameter title. The match is exact and case-sensitive.
    /// </summary>
    private readonly string _name;

    public ViewManagerViewComparer(bool direction, string name)
    {
        _direction = direction;
        _name = name;
    }

    public int Compare(object x, object y)
    {
        if (_name == "View Name")
        {
            return
                ((_direction) ? 1 : -1)
                    * string.Compare(((ViewManagerView)x).ViewName,
                            ((ViewManagerView)y).ViewName
                    );
        }

        if (_name == "ViewTypeString")
        {
            return
                ((_direction) ? 1 : -1)
                    * string.Compare(((ViewManagerView)x).ViewTypeString,
                            ((ViewManagerView)y).ViewTypeString
                    );
        }

        // A view with no parameter of that title, or with a null value, is treated as the empty
        // string, so it sorts first when ascending.
        var parameterX = ((ViewManagerView)x).Parameters
            .FirstOrDefault(a => a.Parameter?.Name == _name);

        var xValue = parameterX?.Value?.StringValue ?? "";
        xValue = xValue ?? "";

        var parameterY = ((ViewManagerView)y).Parameters
            .FirstOrDefault(a => a.Parameter?.Name == _name);

        var yValue = parameterY?.Value?.StringValue ?? "";
        yValue = yValue ?? "";

        return ((_direction) ? 1 : -1)
            * string.Compare(xValue, yValue);
    }

    /// <summary>
    /// Unlike the object overload, this has no special case for "View Name" or "ViewTypeString". It
    /// always looks for a parameter with that title.
    /// </summary>
    public int Compare(ViewManagerView x, ViewManagerView y)
    {
        var parameterX = x.Parameters
            .FirstOrDefault(a => a.Parameter?.Name == _name);

        var xValue = parameterX?.Value?.StringValue ?? "";
        xValue = xValue ?? "";

        var parameterY = y.Parameters
            .FirstOrDefault(a => a.Parameter?.Name == _name);

        var yValue = parameterY?.Value?.StringValue ?? "";
        yValue = yValue ?? "";

        // Example: values "B" and "A" give string.Compare 1. With direction false, this becomes
        // -1, so "B" sorts first.
        return ((_direction) ? 1 : -1)
            * string.Compare(xValue, yValue);
    }
}

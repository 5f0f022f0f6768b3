/*
 * Decides whether a view can scope an element collector and, if so, hands back its owner view id.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace AlneNex.One.OneParameter.Extensions;
public static class ViewExtensions
{
    /// <summary>
    /// True only when the view is non-null, IsT&lt;View&gt; holds, and GetOwnerViewId gives a
    /// non-null id that IsValid accepts for doc. viewId is then that owner id rather than the
    /// view's own id; otherwise it stays InvalidElementId.
    /// </summary>
    public static bool IsValidForCollector(this View view, out ElementId viewId,Document doc)
    {
        var returnVal = false;
        viewId = ElementId.InvalidElementId;
        if (view != null )
        {
            if (view.IsT<View>())
            {
                var computedOwnerViewId= view.GetOwnerViewId();
                if (computedOwnerViewId != null)
                {
                    if (computedOwnerViewId.IsValid(doc))
                    {
                        returnVal = true;
                        viewId = computedOwnerViewId;
                    }
                }
            }
        }
        return returnVal;
    }
}

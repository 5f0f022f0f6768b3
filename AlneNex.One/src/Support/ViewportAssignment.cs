/*
 * Pairs a sheet viewport with its Instance, the target sheet id and a new value.
 */
using Autodesk.Revit.DB;

using Instance = AlneNex.One.ReOrdering.Core.Models.Instance;

namespace Support;

internal sealed class ViewportAssignment
{
    #region Internal Properties

    internal Viewport Viewport { get; set; }
    internal Instance Instance { get; set; }
    internal ElementId SheetId { get; set; }
    internal string NewValue { get; set; }

    #endregion Internal Properties
}

/*
 * Holds plain result data. One type records a view comparison: flags for main views, schedules and
 * legends, plus the list of views that differ. The other records one sheet creation: the sheet
 * model, the created sheet's ID and how it was made. A creation result counts as successful only
 * when its created sheet ID is neither InvalidElementId nor null, so leaving the ID
 * at either value means failure.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Core.Models;

namespace Support;

/// <summary>
///     Result of compare modification state.
/// </summary>
internal class ViewComparisonOptions
{
    public bool SameMainViews { get; set; }

    public bool SameSchedules { get; set; }

    public bool SameLegends { get; set; }

    /// <summary>
    /// Starts as an empty list, so readers can enumerate it without a null check unless it is
    /// replaced.
    /// </summary>
    public IList<ViewInfo> DifferentViews { get; set; } = new List<ViewInfo>();
}

/// <summary>
///     Result of creating a sheet, containing both the model and status information.
///     This structured approach replaces the multiple out parameters pattern.
/// </summary>
/// <typeparam name="T">The type of sheet model implementing ISheetModel.</typeparam>
internal class SheetCreationResult<T>(T sheet) where T : ISheetModel
{
    /// <summary>
    ///     Gets a value indicating whether the sheet was created successfully.
    ///     A sheet is deemed successful if its created sheet ID is a valid one.
    /// </summary>
    public bool IsSuccess => CreatedSheetId != null && CreatedSheetId != ElementId.InvalidElementId;

    /// <summary>
    ///     Gets or sets the Revit sheet model associated with the result.
    /// </summary>
    public T SheetModel { get; set; } = sheet;

    /// <summary>
    ///     Gets or sets the ID of the newly created sheet view.
    ///     This property holds the unique identifier of the ViewSheet object that was created
    ///     during the sheet creation process.
    /// </summary>
    public ElementId CreatedSheetId { get; set; }

    /// <summary>
    ///     Gets or sets the method used for creating the sheet.
    /// </summary>
    /// <remarks>
    ///     This property indicates the approach used to create the sheet, such as creating a new sheet,
    ///     replacing an existing one, or duplicating a reference.
    /// </remarks>
    public CreationMethod CreationMethod { get; set; }
}

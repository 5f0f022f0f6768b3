/*
 * Rotation choices for a view placed on a sheet.
 */
namespace AlneNex.Revit.SheetsAndViews.Models;

public enum ViewOnSheetRotation
{
    None,
    Clockwise,
    Counterclockwise
}

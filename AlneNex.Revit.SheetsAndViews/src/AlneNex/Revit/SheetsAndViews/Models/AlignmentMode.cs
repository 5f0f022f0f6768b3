/*
 * Selects whether views align by model coordinates or by viewport placement.
 */
namespace AlneNex.Revit.SheetsAndViews.Models;

public enum AlignmentMode
{
    ModelCoordinates,
    Viewport
}

/*
 * Choices for what a sheet duplication carries over: detailing, placed views, or dependent views.
 */
namespace AlneNex.Revit.SheetsAndViews.Models;

public enum DuplicateSheetOption
{
    DuplicateEmptySheet,
    DuplicateSheetWithDetailing,
    DuplicateSheetWithViewsOnly,
    DuplicateSheetWithViewsAndDetailing,
    DuplicateSheetWithViewsAsDependent
}

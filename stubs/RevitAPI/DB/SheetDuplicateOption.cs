// Revit API stand-in (host program): how a sheet is duplicated.
namespace Autodesk.Revit.DB
{
    public enum SheetDuplicateOption { DuplicateEmptySheet = 0, DuplicateSheetWithDetailing = 1, DuplicateSheetWithViewsOnly = 2, DuplicateSheetWithViewsAndDetailing = 3, DuplicateSheetWithViewsAsDependent = 4 }
}

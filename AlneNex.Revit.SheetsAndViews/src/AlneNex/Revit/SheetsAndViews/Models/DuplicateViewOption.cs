/*
 * Ways to duplicate a view: plain copy, dependent, or with detailing.
 */
namespace AlneNex.Revit.SheetsAndViews.Models;

public enum DuplicateViewOption
{
    Duplicate,
    AsDependent,
    WithDetailing
}

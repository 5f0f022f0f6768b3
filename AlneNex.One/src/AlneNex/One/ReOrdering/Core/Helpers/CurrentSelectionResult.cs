/*
 * Internal outcome codes for a current-selection check: Update, NoSelection or NoChange.
 */
namespace AlneNex.One.ReOrdering.Core.Helpers;

internal enum CurrentSelectionResult
{
    Update,
    NoSelection,
    NoChange
}

/*
 * Whether the saved selection sets are all highlighted (written from its caller, the filter window,
 * which turns it off when it unloads).
 */
namespace AlneNex.One.OneFilter
{
    internal static class FilterElementsHelper
    {
        internal static bool IsAllSelectionSetHighlighted { get; private set; }

        internal static void SetAllSelectionSetHilghtHelper(bool isHighlighted) => IsAllSelectionSetHighlighted = isHighlighted;
    }
}

/*
 * Texts of the reordering window that no language file holds; each yields its own name.
 */
namespace AlneNex.One.ReOrdering.Core.Properties;

internal static class Resources
{
    internal static string CalledFromFamilyEditorTooltip => nameof(CalledFromFamilyEditorTooltip);
}

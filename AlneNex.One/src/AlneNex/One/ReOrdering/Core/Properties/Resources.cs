/*
 * Texts of the reordering window that no language file holds; each yields its own name.
 */
namespace AlneNex.One.ReOrdering.Core.Properties;

internal static class Resources
{
    internal static string CalledFromFamilyEditorTooltip => nameof(CalledFromFamilyEditorTooltip);
}

/// <summary>
/// Texts of the colour preferences that no language file holds; each yields its own name.
/// </summary>
internal sealed class Lco
{
    internal static Lco Instance { get; } = new Lco();

    internal string Templates => nameof(Templates);
}

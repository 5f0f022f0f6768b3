/*
 * Names the reordering tool uses that no file holds; each yields its own name.
 */
namespace AlneNex.One.ReOrdering.Core;

/// <summary>
/// File names of the tool's saved settings.
/// </summary>
internal static class Configurations
{
    /// <summary>
    /// The file, in the add-in's data folder, that keeps the rules.
    /// </summary>
    internal static string SelectedRuleFileName => nameof(SelectedRuleFileName);
}

/// <summary>
/// Message keys of the instance list.
/// </summary>
internal static class TranslationKeys
{
    internal static string ELEMENTSHAVEBASEDONTOPOGRAPHY => nameof(ELEMENTSHAVEBASEDONTOPOGRAPHY);
}

/// <summary>
/// The mode the rule dialog reports for an edited rule.
/// </summary>
internal static class RuleModes
{
    internal static string Edit => nameof(Edit);
}

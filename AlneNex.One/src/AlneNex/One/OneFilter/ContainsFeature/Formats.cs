/*
 * The container grid's column sets that a container type hides (written from the Contains tab's view
 * model: zones and masses hide one set, the other types the other). The column names are not in the
 * files: each set returns its own name.
 */
using System.Collections.Generic;

namespace AlneNex.One.OneFilter.ContainsFeature;

internal static class Formats
{
    internal static IEnumerable<string> GetSheetFormats() => new[] { nameof(GetSheetFormats) };

    internal static IEnumerable<string> GetFormats() => new[] { nameof(GetFormats) };
}

/*
 * Holds category definitions keyed by numeric category id.
 */
using AlneNex.One.OneParameter.Model;

namespace Support;

internal static partial class CategoryCache
{
    private static Dictionary<long, CategoryDefinition> Cache { get; set; } = [];
}

/*
 * Holder of a hidden text the category collector names one of its container types with (written
 * from its caller; the text itself is not in the code base, so the member returns its own name).
 */
namespace Support
{
    internal static class CategoryTransparencySource
    {
        internal static string dbug() => nameof(dbug);
    }
}

/*
 * Holder of a hidden text the category collector names one of its container types with (written
 * from its caller; the text itself is not in the code base, so the member returns its own name).
 */
namespace Support
{
    internal static class StaticHolder3232
    {
        internal static string cogy() => nameof(cogy);
    }
}

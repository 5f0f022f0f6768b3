/*
 * The filter window's report texts (written from its caller, the profile load's warning for a
 * saved category the document lacks), whose texts no file holds: each gives its own name.
 */
namespace AlneNex.One.OneFilter
{
    internal static class ReportMessages
    {
        internal static string CategoryNotFound => nameof(CategoryNotFound);
    }
}

/*
 * Holder of the one category id the category filter builder fetches instead of writing it (written
 * from its caller). The value is not decoded from anything: it is the one id of the same "7" run
 * (-2001036 to -2001058) that the filter tool's other category table (CategoryCollector) lists and
 * the builder's list otherwise lacks. A guess from that table, to be checked.
 */
namespace Support
{
    internal static class InstanceHolder376
    {
        internal static long bcyz() => -2001055L;
    }
}

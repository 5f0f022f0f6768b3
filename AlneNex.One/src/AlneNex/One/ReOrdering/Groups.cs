/*
 * The name under which the reordering tool registers itself and writes its log.
 */
namespace AlneNex.One.ReOrdering;

public static class Groups
{
    public const string GroupName = "ReOrdering";
}

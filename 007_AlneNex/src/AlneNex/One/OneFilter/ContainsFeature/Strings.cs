/*
 * Texts of the contains tab's reports (the texts are not in the files: each returns its own name).
 */
namespace AlneNex.One.OneFilter.ContainsFeature;

internal static class Strings
{
    internal static string CantEditGroupMember => nameof(CantEditGroupMember);
    internal static string CantEditGroupHostMember => nameof(CantEditGroupHostMember);
}

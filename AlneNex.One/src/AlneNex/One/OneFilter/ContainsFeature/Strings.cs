/*
 * Texts of the contains tab's reports and progress bar (the texts are not in the files: each returns its own name).
 */
namespace AlneNex.One.OneFilter.ContainsFeature;

internal static class Strings
{
    internal static string CantEditGroupMember => nameof(CantEditGroupMember);
    internal static string CantEditGroupHostMember => nameof(CantEditGroupHostMember);
}

internal static class Holder1064 { public static string Text => nameof(Holder1064); }

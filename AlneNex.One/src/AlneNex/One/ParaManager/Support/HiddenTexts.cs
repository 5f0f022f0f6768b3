/*
 * Holders of texts the parameter views show and no file holds: each gives its own name.
 */
namespace Support
{
    internal static class SingletonHolder0963
    {
        internal static string GetDuplicateNamesMessage() => nameof(GetDuplicateNamesMessage);
    }

    internal static class InstanceHolder423
    {
        internal static string GetTitle() => nameof(GetTitle);
    }
}

/*
 * Holder of a hidden text the saved-selection model names its new entry with (written from its
 * caller; the text itself is not in the code base, so the member returns its own name).
 */
namespace Support
{
    internal static partial class DocumentHelper
    {
        internal static string bntk() => nameof(bntk);
    }
}

/*
 * The profile highlighted when a scope radio button is chosen (written from its caller, the filter
 * window, which resets it when it closes).
 */
using AlneNex.One.Commons.Profiles;

namespace AlneNex.One.OneFilter
{
    internal static class HighlightProfileOnRbtnSelectionHelper
    {
        internal static ProfileTemplate HighlightedProfile { get; private set; }

        internal static void ResetSelectionOnClosingUI() => HighlightedProfile = null;
    }
}

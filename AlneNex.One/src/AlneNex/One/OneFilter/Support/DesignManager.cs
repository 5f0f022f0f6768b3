/*
 * The design the windows share (written from its caller, the filter window, which switches it to
 * dark mode when it loads). It keeps the design last switched to.
 */
namespace AlneNex.One.OneFilter
{
    internal static class DesignManager
    {
        internal static DesignMode Current { get; private set; }

        internal static void OnDesignChanged(DesignMode mode) => Current = mode;
    }
}

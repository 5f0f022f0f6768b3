/*
 * The designs the AlneNex windows can take (written from its caller, the filter window).
 */
namespace AlneNex.One.OneFilter
{
    internal enum DesignMode
    {
        DarkMode,
    }
}

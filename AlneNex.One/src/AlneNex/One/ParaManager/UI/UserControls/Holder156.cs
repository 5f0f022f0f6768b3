/*
 * The text the category mapper shows when no parameter is selected: a hidden string the code
 * reads through a holder (the holder gives its own name).
 */
namespace AlneNex.One.ParaManager.UI.UserControls
{
    internal static class Holder156
    {
        internal static string GetSelection() => nameof(GetSelection);
    }
}

/*
 * Whether a selection is hidden in the view or isolated in it.
 */
namespace AlneNex.One.OneFilter.SelectionsManager.Enums
{
    public enum HideIsolateType
    {
        Hide,
        Isolate
    }
}

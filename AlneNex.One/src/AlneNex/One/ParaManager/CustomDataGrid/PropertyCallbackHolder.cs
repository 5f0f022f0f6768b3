/*
 * The change callback of CustomDataGrid's SelectedItemsList property. The grid sets the property
 * itself on every selection change and a binding carries it on, so there is nothing more to do.
 */
using System.Windows;

namespace Support
{
    internal static class PropertyCallbackHolder
    {
        internal static readonly PropertyChangedCallback Callback = (d, e) => { };
    }
}

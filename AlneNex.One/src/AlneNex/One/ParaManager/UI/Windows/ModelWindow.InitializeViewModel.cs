/*
 * The rest of ModelWindow: the call by which the transfer panel, once loaded, asks the window to
 * hand it the window, the document and the transfer view model. Written from that caller.
 */
using System.Windows;

namespace AlneNex.One.ParaManager.UI.Windows
{
    public partial class ModelWindow
    {
        internal void InitializeViewModel() => TransformParameters_Loaded(this, new RoutedEventArgs());
    }
}

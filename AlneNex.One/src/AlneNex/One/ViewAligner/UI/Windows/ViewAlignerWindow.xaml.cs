/*
 * The aligner window; everything it shows and does is bound to its view model.
 */
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.ViewAligner.UI.Windows;

public partial class ViewAlignerWindow : AlneNexWindow
{
    public ViewAlignerWindow(string pluginName)
    {
        InitializeComponent();
        Title = pluginName;
    }
}

/*
 * Code-behind for a dialog that colours rows for the given instances.
 */
using System.Collections.Generic;
using System.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.ViewModels;

namespace AlneNex.One.ReOrdering.Core.UI.Windows;

public partial class ColorizeRowWindow : AlneNexWindow
{
    public ColorizeRowWindow(List<Instance> collections)
    {
        // The view model is set before InitializeComponent, so markup bindings find their context
        // as soon as they load.
        DataContext = new ColorizeRowViewModel(collections, this);
        InitializeComponent();
    }
}

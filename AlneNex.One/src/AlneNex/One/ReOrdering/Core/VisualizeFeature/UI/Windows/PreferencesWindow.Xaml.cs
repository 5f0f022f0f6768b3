/*
 * Code-behind that passes the window to its view model and sets that model as DataContext before
 * the XAML loads.
 */
using AlneNex.One.Commons.WindowControl;
using Support;

namespace AlneNex.One.ReOrdering.Core.VisualizeFeature.UI.Windows;

/// <summary>
/// Interaction logic for PreferencesWindow.xaml
/// </summary>
public partial class PreferencesWindow : AlneNexWindow
{
    public PreferencesWindow()
    {
        DataContext = new PreferencesViewModel2(this);
        InitializeComponent();
    }
}

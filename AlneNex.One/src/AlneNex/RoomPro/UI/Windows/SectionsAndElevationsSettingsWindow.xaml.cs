/*
 * Sizes the settings window to the selected tab: 652 for the view tab, 800 for the naming tab or
 * 820 with cardinal naming on, and the current height for the elevation tab. The constructor links
 * the view model and the window both ways, then starts at the view tab height.
 */
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.WindowControl;
using AlneNex.RoomPro.UI.Controls;
using AlneNex.RoomPro.ViewModels;

namespace AlneNex.RoomPro.UI.Windows;

public partial class SectionsAndElevationsSettingsWindow : AlneNexWindow
{
    private static double ViewTabHeight = 652;
    private static double NamingTabHeight = 800;
    private static double CardinalNamingTabHeight = 820;
    
    public SectionsAndElevationsSettingsWindow(SectionsSettingsViewModel viewModel)
        : base()
    {
        DataContext = viewModel;
        viewModel.Window = this;
        InitializeComponent();
        Height = ViewTabHeight;
    }

    internal void ApplyWindowHeight(bool doCardinal)
    {
        Height = doCardinal ? CardinalNamingTabHeight : NamingTabHeight;
    }
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is not TabControl tabControl)
            return;
        
        // Tabs whose content isn't a SettingsTab leave the height unchanged.
        if(tabControl.SelectedItem is not TabItem {Content: SettingsTab settingsTab})
            return;

        if(settingsTab is SectionViewTab)  
            Height = ViewTabHeight;
        else if (settingsTab is SectionNamingTab)
        {
            var viewModel = settingsTab.DataContext as SectionNamingConfigurationTabViewModel;
            // A missing or mistyped view model counts as no cardinal naming, so the height falls
            // to 800.
            ApplyWindowHeight(viewModel?.DoCardinal == true);
        }
        else if (settingsTab is SectionElevationTab)
            Height = ActualHeight;
    }

}

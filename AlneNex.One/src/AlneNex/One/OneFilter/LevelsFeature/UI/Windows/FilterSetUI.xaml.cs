/*
 * Code-behind for one filter set. It offers a two-entry list of not-equal and equal labels, builds
 * a FilterSetViewModel over this control and its parent panel, adds that view model to a static
 * list shared by all filter sets, and binds to it. IsRemoveEnable keeps the constructor's flag,
 * which is false by default. On Loaded the control takes the application theme and its element
 * sizes are adjusted.
 */
#nullable disable
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using AlneNex.One.OneFilter.LevelsFeature.ViewModels;

namespace AlneNex.One.OneFilter.LevelsFeature.UI.Windows;

public partial class FilterSetUI : UserControl
{
    private FilterSetViewModel _filterSetViewModels;
    private bool _isRemoveEnable;

    /// <summary>
    /// One list for all filter sets; each constructor adds the new view model.
    /// </summary>
    internal static List<FilterSetViewModel> AllFilterSetViewModels { get; set; } = new List<FilterSetViewModel>();

    public FilterSetViewModel FilterSetViewModels
    {
        get
        {
            return _filterSetViewModels;
        }
        set
        {
            _filterSetViewModels = value;
        }
    }

    public bool IsRemoveEnable
    {
        get
        {
            return _isRemoveEnable;
        }
        set
        {
            _isRemoveEnable = value;
        }
    }

    public FilterSetUI(StackPanel parentControl, bool isRemoveEnable = false)
    {
        InitializeComponent();
        // Order matters: index 0 is the not-equal label and index 1 the equal label, so a selected
        // index maps to those meanings.
        List<string> items = new List<string> { Labels.NotEqual, Labels.Equal };
        // Assigned before the view model is created, so the value is already set when the view
        // model receives this control.
        IsRemoveEnable = isRemoveEnable;
        FilterSetViewModels = new FilterSetViewModel(this, items, parentControl);
        AllFilterSetViewModels.Add(FilterSetViewModels);
        DataContext = FilterSetViewModels;
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        ThemeUtil.SetThemeAccordingToCurrentApplicationTheme(Window.GetWindow(this));
        ViewUtil.HandleSizeOfUIElements(this);
    }
}

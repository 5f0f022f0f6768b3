/*
 * Code-behind for one condition-set row. Each constructor builds a ConditionSetViewModel around
 * this control and its host panel, records it in a static list shared by all rows, and makes it
 * the DataContext so the markup's bindings resolve against it. When the control loads, it takes
 * the application theme and its element sizes are adjusted.
 */
#nullable disable
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.OneFilter.LevelsFeature.Model;
using AlneNex.One.OneFilter.LevelsFeature.ViewModels;

namespace AlneNex.One.OneFilter.LevelsFeature.UI.Windows;

public partial class ConditionSetUI : UserControl
{
    private ConditionSetViewModel _conditionSetViewModels;
    /// <summary>
    /// Shared by every instance; both constructors append to it, so it holds one view model per row
    /// created.
    /// </summary>
    internal static List<ConditionSetViewModel> AllConditionSetViewModel { get; set; } = new List<ConditionSetViewModel>();

    public ConditionSetViewModel ConditionSetViewModels
    {
        get
        {
            return _conditionSetViewModels;
        }
        set
        {
            _conditionSetViewModels = value;
        }
    }

    /// <summary>
    /// The rows that expand and collapse together: every row's view model.
    /// </summary>
    internal static List<ConditionSetViewModel> MCollapseExpand() => AllConditionSetViewModel;

    public ConditionSetUI(List<string> items, StackPanel stackPanel)
    {
        InitializeComponent();
        ConditionSetViewModels = new ConditionSetViewModel(this, items, stackPanel);
        AllConditionSetViewModel.Add(ConditionSetViewModels);
        // DataContext is set last, once the view model exists and has been registered.
        DataContext = ConditionSetViewModels;
    }

    public ConditionSetUI(List<string> items, StackPanel stackPanel, FilterCriterion filterCriterion)
    {
        InitializeComponent();
        // Unlike the other overload, this one also hands a FilterCriterion to the view model, with
        // the argument order swapped.
        ConditionSetViewModels = new ConditionSetViewModel(items, this, stackPanel, filterCriterion);
        AllConditionSetViewModel.Add(ConditionSetViewModels);
        DataContext = ConditionSetViewModels;
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        // Runs on Loaded, once the control is placed, so the window looked up from it is the one
        // hosting the row.
        ThemeUtil.SetThemeAccordingToCurrentApplicationTheme(Window.GetWindow(this));
        ViewUtil.HandleSizeOfUIElements(this);
    }
}

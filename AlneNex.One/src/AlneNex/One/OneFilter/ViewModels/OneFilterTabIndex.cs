/*
 * The main window's tabs that its view model switches to (written from its callers), numbered in the
 * order UI_MainWindow.xaml lists them: Filter, Rules & Sets, Contains, Visualize, Selections, Rule
 * Filters, Levels. SearchTab is the Visualize tab the Visualize button opens (its view model's scope
 * checks run at index 3).
 */
namespace AlneNex.One.OneFilter.ViewModels
{
    public enum OneFilterTabIndex
    {
        FilterTab = 0,
        ContainsTab = 2,
        SearchTab = 3,
        SelectionsTab = 4,
        RuleFiltersTab = 5,
    }
}

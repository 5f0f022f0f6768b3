/*
 * The page of the dockable Selections Manager pane (written from the command that registers it):
 * a list of the model's rule-based filters, docked at the right of the drawing area.
 */
using System.Windows.Controls;
using Autodesk.Revit.UI;
using SelectionsManager.ViewModels;

namespace AlneNex.One.OneFilter.Views.Dockable
{
    public class SelectionsManagerPage : Page, IDockablePaneProvider
    {
        public SelectionsManagerPage(RuleBasedFiltersViewModel viewModel)
        {
            DataContext = viewModel;
            var list = new ListBox { DisplayMemberPath = "Text" };
            list.SetBinding(ItemsControl.ItemsSourceProperty, nameof(RuleBasedFiltersViewModel.Items));
            Content = list;
        }

        public void SetupDockablePane(DockablePaneProviderData data)
        {
            data.FrameworkElement = this;
            data.InitialState = new DockablePaneState { DockPosition = DockPosition.Right };
        }
    }
}

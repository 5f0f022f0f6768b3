/*
 * The page of the dockable Selections Manager pane (written from the command that registers it):
 * a list of the model's rule-based filters, docked at the right of the drawing area. A picked row
 * is handed on to the filter window, a row's Delete (its context menu) takes it off the list, and
 * the list's top button runs its command while the list shows it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Autodesk.Revit.UI;
using SelectionsManager.ViewModels;
using SelectionsManager.ViewModels.Base;
using SelectionsManager.ViewModels.Interfaces;

namespace AlneNex.One.OneFilter.Views.Dockable
{
    public class SelectionsManagerPage : Page, IDockablePaneProvider
    {
        public SelectionsManagerPage(RuleBasedFiltersViewModel viewModel)
        {
            DataContext = viewModel;
            var list = new ListBox { DisplayMemberPath = "Text" };
            list.SetBinding(ItemsControl.ItemsSourceProperty, nameof(RuleBasedFiltersViewModel.Items));
            list.SelectionChanged += (_, _) => viewModel.PassSelection(list.SelectedItem as ISelectionItem);
            var delete = new MenuItem { Header = "Delete" };
            delete.Click += (_, _) => (list.SelectedItem as RuleBasedFiltersItemViewModel)?.Delete();
            list.ContextMenu = new ContextMenu { Items = { delete } };
            var top = new Button { Content = "New Selection" };
            top.SetBinding(ButtonBase.CommandProperty, nameof(RuleBasedFiltersViewModel.TopButtonCommand));
            top.SetBinding(VisibilityProperty, new Binding(nameof(RuleBasedFiltersViewModel.IsButtonVisible)) { Converter = new BooleanToVisibilityConverter() });
            DockPanel.SetDock(top, Dock.Top);
            Content = new DockPanel { Children = { top, list } };
        }

        public void SetupDockablePane(DockablePaneProviderData data)
        {
            data.FrameworkElement = this;
            data.InitialState = new DockablePaneState { DockPosition = DockPosition.Right };
        }
    }
}

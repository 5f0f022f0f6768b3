/*
 * The schedules tab: the model's schedules with a check box each (and "Open view" in their
 * context menu), the fields the checked ones offer and those chosen for the export. Checking a
 * schedule puts it in the navigator's list and lets the tab's view model offer its fields.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.ViewModels;

namespace AlneNex.One.SheetLink.UI.Controls
{
    public partial class ScheduleWindow : UserControl
    {
        public ScheduleWindow()
        {
            InitializeComponent();
        }

        public ItemNavigatorModel Navigator { get; } = new ItemNavigatorModel();

        public ParameterManagerBase ParametersModel { get; } = new RevitParametersModel(new ObservableCollection<RevitParameter>());

        private ScheduleWindowModel Model => DataContext as ScheduleWindowModel;

        private void OnScheduleClick(object sender, RoutedEventArgs e)
        {
            if (!((sender as FrameworkElement)?.DataContext is ICategoryModel schedule)) return;
            var picked = Navigator.GetCategoryList();
            if (schedule.IsSelected && !picked.Contains(schedule)) picked.Add(schedule);
            if (!schedule.IsSelected) picked.Remove(schedule);
            Model?.CategorySelectionChanged();
        }

        private void OnOpenViewClick(object sender, RoutedEventArgs e)
        {
            if ((sender as FrameworkElement)?.DataContext is ICategoryModel schedule) Navigator.OpenView(schedule.CategoryName);
        }

        private void OnAddClick(object sender, RoutedEventArgs e)
        {
            foreach (var parameter in OfferedBox.SelectedItems.Cast<RevitParameter>().ToList()) Model?.ParametersModel.Select(parameter);
            Model?.SetStatus();
        }

        private void OnRemoveClick(object sender, RoutedEventArgs e)
        {
            foreach (var parameter in ChosenBox.SelectedItems.Cast<RevitParameter>().ToList()) Model?.ParametersModel.Unselect(parameter);
            Model?.SetStatus();
        }
    }
}

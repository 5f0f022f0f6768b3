/*
 * Code-behind that creates the view model as data context, attaches a selection behavior to the
 * families grid, and forwards check-all clicks and profile calls to the view model.
 * The main window's Apply and profile bar reach the tab through Apply, FilterState, Save and
 * LoadSettings (the template as XML).
 * Double-clicking a row opens a color dialog for that group and then reapplies the visualization.
 * Sorting on the parameter value column is replaced by a custom comparer whose direction
 * alternates with each click.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Profiles;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.UI.Behaviours;
using AlneNex.One.OneFilter.VisualizeFeature.UI.Windows;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;
using Support;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Controls
{
    /// <summary>
    /// Interaction logic for VisualizeControl.xaml
    /// </summary>
    public partial class VisualizeControl : UserControl
    {
        private readonly Window _parentWindow;

        public VisualizeControl(UIDocument uidoc, Window wnd)
        {
            _parentWindow = wnd;
            // Set before InitializeComponent so that bindings in the markup resolve against the
            // view model from the start.
            DataContext = new VisualizeControlViewModel(uidoc, wnd, true);
            InitializeComponent();
            var selectFamilies = new CollectionsDataGridSelectionBehavior();
            // Binds the behavior's selected items to the SelectedCollections path, then attaches
            // it to the families grid.
            var bindingFamilies = BindingOperations.SetBinding(selectFamilies, DataGridSelectionBehavior<ElementsCollection>.SelectedItemsProperty, new Binding("SelectedCollections"));
            Interaction.GetBehaviors(FamiliesDataGrid).Add(selectFamilies);
        }

        /// <summary>
        /// Passes the header check box state to the view model, which checks or unchecks every
        /// group.
        /// </summary>
        private void chkAllFamilies_Click(object sender, RoutedEventArgs e)
        {
            var chkSender = sender as CheckBox;
            if (chkSender != null)
            {
                ((VisualizeControlViewModel)this.DataContext).SelectAllElements(chkSender.IsChecked.Value);
            }
        }

        /// <summary>
        /// The search box filters the families grid through the view model (its text is
        /// ElementsSearchText).
        /// </summary>
        private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e) =>
            ((VisualizeControlViewModel)DataContext).SearchTextChanged(SearchTextBox, FamiliesDataGrid);

        private void Row_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            var masterGrid = e.OriginalSource as DependencyObject;
            // Walks up from the clicked element, and returns if any ancestor is a CheckBox, so
            // double-clicking the selection box does not open the color dialog.
            while (masterGrid != null)
            {
                if (masterGrid as CheckBox != null)
                    return;
                masterGrid = VisualTreeHelper.GetParent(masterGrid);
            }
            var selected = (sender as DataGridRow).DataContext as ElementsCollection;
            var lst = new List<ElementsCollection>();
            lst.Add(selected);
            // Edits a one-item list in a modal dialog owned by the parent window; the
            // visualization is reapplied afterward, whatever the dialog returns.
            var win = new ColorizeRowWindow(lst);
            win.Owner = _parentWindow;
            var res = win.ShowDialog();
            ((VisualizeControlViewModel)DataContext).ApplyVisualizeSettings();
        }

        public void ProfileChanged(ProfileTemplate profileInfo)
        {
            (DataContext as VisualizeControlViewModel).ProfileChanged(profileInfo);
        }

        public VisualizeTemplateInfo AddProfile()
        {
            return (DataContext as VisualizeControlViewModel).AddProfile();
        }

        public VisualizeTemplateInfo SaveProfile()
        {
            return (DataContext as VisualizeControlViewModel).SaveProfile();
        }

        /// <summary>
        /// The main window's Apply on this tab: the checked rows' colours go to the active view.
        /// </summary>
        public void Apply() => (DataContext as VisualizeControlViewModel).ApplyColorsCommand.Execute(_parentWindow);

        /// <summary>
        /// The profile bar keeps a profile as text: the tab's template written as XML.
        /// </summary>
        public string FilterState() => Write(AddProfile());

        public string Save() => Write(SaveProfile());

        public void LoadSettings(string settings)
        {
            if (string.IsNullOrEmpty(settings))
                return;
            using var reader = new StringReader(settings);
            ProfileChanged((VisualizeTemplateInfo)new XmlSerializer(typeof(VisualizeTemplateInfo)).Deserialize(reader));
        }

        private static string Write(VisualizeTemplateInfo info)
        {
            using var writer = new StringWriter();
            new XmlSerializer(typeof(VisualizeTemplateInfo)).Serialize(writer, info);
            return writer.ToString();
        }

        /// <summary>
        /// Handles only the column sorted by SortingValue; other columns keep the grid's own sort.
        /// Clicks cycle null, then ascending, then descending, then ascending.
        /// </summary>
        private void dgSelectedFamilies_Sorting(object sender, DataGridSortingEventArgs e)
        {
            if (e?.Column != null)
            {
                if (e.Column.CanUserSort)
                {
                    if (e.Column.SortMemberPath == "SortingValue")
                    {
                        var view = CollectionViewSource.GetDefaultView(FamiliesDataGrid.ItemsSource) as System.Windows.Data.ListCollectionView;
                        ListSortDirection? direction = e.Column.SortDirection;
                        if (
                            direction == ListSortDirection.Ascending
                            && e.Column.SortDirection.HasValue
                        )
                        {
                            view.CustomSort = new ElementsCollectionComparer(false);
                            e.Column.SortDirection = ListSortDirection.Descending;
                        }
                        else
                        {
                            view.CustomSort = new ElementsCollectionComparer(true);
                            e.Column.SortDirection = ListSortDirection.Ascending;
                        }
                        // Stops the grid from applying its own sort on top of the custom one.
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs once the control is in the visual tree, so Window.GetWindow can find the hosting
        /// window.
        /// </summary>
        private void ctrlVisualize_Loaded(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).GetViewModel().InitializeViewModel();
            this.NotifyLoaded();
        }
    }
}

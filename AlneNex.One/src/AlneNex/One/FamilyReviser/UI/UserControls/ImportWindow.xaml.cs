/*
 * Drives the import screen, which has a tree of source repositories and a grid of files. The
 * repository check boxes report to the view model, and a behavior pushes the grid's selection into
 * the view model's SelectedItems. Initialize sets up the view model and data context once, and
 * every handler that calls into the view model relies on that having happened first. Select-all
 * boxes for both lists mark every shown item, and the file version then asks the view model to
 * update its recent list.
 */
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.FamilyReviser.ViewModels;
using AlneNex.One.UIBehaviours.Behaviors;
using Microsoft.Xaml.Behaviors;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace AlneNex.One.FamilyReviser.UI.UserControls
{
    /// <summary>
    /// Interaction logic for ImportWindow.xaml
    /// </summary>
    public partial class ImportWindow
    {
        private bool _isInitialized;
        private ImportViewModel _vm;
        private Window _parent;

        public ImportWindow()
        {
            InitializeComponent();
            // The binding has no source of its own, so it follows the control's DataContext and
            // connects once Initialize assigns the view model.
            var dgBehaviour = new DataGridSelectionBehavior<ImportFileInfo>();
            BindingOperations.SetBinding(dgBehaviour, DataGridSelectionBehavior<ImportFileInfo>.SelectedItemsProperty, new Binding("SelectedItems"));
            Interaction.GetBehaviors(this.importGrid).Add(dgBehaviour);
        }
        public void Initialize(Autodesk.Revit.UI.UIDocument uidoc, Window parent)
        {
            if (!_isInitialized)
            {
                _parent = parent;
                _vm = new ImportViewModel(_parent, this);
                DataContext = _vm;
                _isInitialized = true;
            }
        }

        public void Dispose()
        {
            _vm = null;
        }

        /// <summary>
        /// Each repository is checked and its title refreshed one at a time; with no items source
        /// bound, the box does nothing.
        /// </summary>
        private void chkSelectAllChecked(object sender, RoutedEventArgs e)
        {
            if (folderTree.ItemsSource == null)
                return;

            foreach (var repo in folderTree.Items)
            {
                RepositoryInfo ri = (RepositoryInfo)repo;
                ri.IsChecked = true;
                _vm.AddRemoveToGrid(ri);
            }
        }

        private void chkSelectAllUnchecked(object sender, RoutedEventArgs e)
        {
            if (folderTree.ItemsSource == null)
                return;

            foreach (var repo in folderTree.Items)
            {
                RepositoryInfo ri = (RepositoryInfo)repo;
                ri.IsChecked = false;
                _vm.AddRemoveToGrid(ri);
            }
        }

        /// <summary>
        /// Refreshes the title of just the repository whose box was clicked.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var chkBx = sender as CheckBox;
            if (chkBx != null)
            {
                RepositoryInfo ri = (RepositoryInfo)chkBx.DataContext;
                _vm.AddRemoveToGrid(ri);
            }
        }

        /// <summary>
        /// Unlike the repository boxes, file boxes only change IsChecked, and AddRecent runs once
        /// after the loop rather than per item.
        /// </summary>
        private void CheckBoxAllChecked(object sender, RoutedEventArgs e)
        {
            if (importGrid.ItemsSource == null)
                return;

            foreach (var item in importGrid.Items)
            {
                ImportFileInfo ri = (ImportFileInfo)item;
                ri.IsChecked = true;
            }
            _vm.SetStatus();
        }

        private void CheckBoxAllUnchecked(object sender, RoutedEventArgs e)
        {
            if (importGrid.ItemsSource == null)
                return;

            foreach (var item in importGrid.Items)
            {
                ImportFileInfo ri = (ImportFileInfo)item;
                ri.IsChecked = false;
            }
            _vm.SetStatus();
        }

        /// <summary>
        /// Reopening any item as soon as it collapses keeps the whole folder tree expanded.
        /// </summary>
        private void OnTreeViewItemCollapsed(object sender, RoutedEventArgs e)
        {
            var item = (TreeViewItem)sender;
            item.IsExpanded = true;
        }

        /// <summary>
        /// Suppresses the grid's context menu while no file is selected.
        /// </summary>
        private void dgImportFamily_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (importGrid.SelectedItems.Count == 0)
            {
                e.Handled = true;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.GetParentObject();
            this.ApplyDarkTitlebar();
        }
    }
}

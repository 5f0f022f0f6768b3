/*
 * Shows the export tab: a checkbox tree of families beside a grid, whose selected rows are linked
 * to the view model through a selection behaviour added in code. The first Initialize call creates
 * the export view model from the document, parent window and this control and makes it the
 * DataContext; later calls reuse it. The checkbox handlers change check state on the TreeViewInfo
 * models directly and then ask the view model to update dependent checkboxes or totals, so the
 * models stay the single source of check state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.FamilyReviser.ViewModels;
using Microsoft.Xaml.Behaviors;

namespace AlneNex.One.FamilyReviser.UI.UserControls
{
    /// <summary>
    /// Interaction logic for ExportWindow.xaml
    /// </summary>
    public partial class ExportWindow : UserControl
    {
        public ExportWindow()
        {
            InitializeComponent();
            AlneNex.One.UIBehaviours.Behaviors.DataGridSelectionBehavior<Models.TreeViewInfo> dataGridSelectionBehavior = new AlneNex.One.UIBehaviours.Behaviors.DataGridSelectionBehavior<Models.TreeViewInfo>();
            // The source-less binding resolves SelectedItems against the view model set as
            // DataContext in Initialize.
            BindingOperations.SetBinding(dataGridSelectionBehavior, AlneNex.One.UIBehaviours.Behaviors.DataGridSelectionBehavior<Models.TreeViewInfo>.SelectedItemsProperty, new Binding("SelectedItems"));
            Interaction.GetBehaviors(familyDataGrid).Add(dataGridSelectionBehavior);
        }

        //Declarations
        private bool _initialized;
        private Window _parent;
        private ExportViewModel _ev;

        //Methods
        public void Initialize(UIDocument uidoc, Window parent)
        {
            LogHelper.Logger.Enter();
            // Guarded so re-selecting the tab keeps the existing view model and parent.
            if (!_initialized)
            {
                _parent = parent;
                _ev = new ExportViewModel(uidoc, _parent, this);
                DataContext = _ev;
                _ev.Init();
                _initialized = true;
            }
            LogHelper.Logger.Exit();
        }

        //Events
        private void trvFamilyCollapsed(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is TreeViewItem { DataContext: Models.TreeViewInfo info }) info.IsExpanded = false;
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Each checkbox in the tree template carries its TreeViewInfo as DataContext; the view
            // model is told which node changed.
            if (sender is CheckBox chkBox)
            {
                var model = (Models.TreeViewInfo)chkBox.DataContext;
                _ev.AddRemoveToGrid(model);
            }
        }

        private void ChkAllFamilies_OnClick(object sender, RoutedEventArgs e)
        {
            if (familyDataGrid.ItemsSource == null) return;

            // Items holds the rows as currently displayed, so rows hidden by a view filter are
            // left unchanged.
            foreach (var item in familyDataGrid.Items)
            {
                var model = (Models.TreeViewInfo)item;
                // IsChecked == true turns the indeterminate state (null) into false.
                model.ToExport = allFamiliesCheckBox.IsChecked == true;
            }
            // Totals are recomputed once, after every row has been set.
            _ev.SetStatus();
        }

        private void ChkSelectAll_OnClick(object sender, RoutedEventArgs e)
        {
            if (familyTreeView.ItemsSource == null) return;

            foreach (var item in familyTreeView.Items)
            {
                var model = (Models.TreeViewInfo)item;
                // Only top-level tree items are visited; SetAllCheck sets the state on the rest of
                // each branch.
                model.IsChecked = selectAllCheckBox.IsChecked == true;
                // Called inside the loop, once per top-level item, unlike the grid header handler,
                // which updates once at the end.
                _ev.AddRemoveToGrid(model);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Dropped: Window.GetWindow(this).GetViewModel().InitializeViewModel() and this.NotifyLoaded(); the main window holds no view model and nothing listens for a loaded notice.
        }
    }
}

/*
 * Shows one set of rules with its logical operator and buttons to add a rule, add another set or
 * remove this set. Static state ties the sets together: ControlCache lists every live set in panel
 * order, _parentControl is the panel they sit in, and SelectedCustomItems holds the elements that
 * new rules use. Remove stays disabled while only one set exists. GetFilterSets walks the panel to
 * rebuild each set's FilterSet from its rows' conditions, and RestoreFilterSets rebuilds sets and
 * rows from saved data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;


using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Models;
using AlneNex.One.OneFilter.Enums;
using AlneNex.One.OneFilter.Models;
using AlneNex.One.Commons.Helpers.Localization;
using Support;

namespace AlneNex.One.OneFilter.UI.Controls
{
    /// <summary>
    /// Interaction logic for UIFilterSet.xaml
    /// </summary>
    public partial class UIFilterSet : UserControl
    {
        #region Global variables

        /// <summary>
        /// The model this set fills; GetFilterSets returns this same instance.
        /// </summary>
        private readonly FilterSet _filterSet = new FilterSet();
        /// <summary>
        /// Static, so it holds the panel given to the most recently built set; adding a set,
        /// removing one and GetFilterSets all work on it.
        /// </summary>
        static StackPanel _parentControl;

        #endregion

        #region Object creation

        public UIFilterSet(List<CustomItem> customItems, StackPanel parentControl)
        {
            InitializeComponent();
            // The combo lists the operators in LogicalConditions order: its index and its item are the operator.
            LogicalConditionComboBox.ItemsSource = Enum.GetValues(typeof(LogicalConditions));
            SelectedCustomItems = customItems;
            _parentControl = parentControl;
        }

        #endregion

        #region Native methods and properties

        static readonly List<UIFilterSet> ControlCache = new List<UIFilterSet>();
        /// <summary>
        /// Elements handed to new rule rows; every CreateFilterSet call replaces them.
        /// </summary>
        internal static List<CustomItem> SelectedCustomItems { get; set; }

        private void cmbLogicalCondition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LogicalConditionComboBox.SelectedItem == null) return;

            // The combo's index is cast straight to LogicalConditions, so the item order must
            // match the enum order.
            var dictValue = (LogicalConditions)LogicalConditionComboBox.SelectedIndex;

            _filterSet.LogicalCondition = dictValue;
        }

        private void btnAddRule_Click(object sender, RoutedEventArgs e)
        {
            var control = UICondition.AddCondition(SelectedCustomItems, ConditionPanel);
        }

        public void EnableRemove()
        {
            RemoveButton.IsEnabled = true;
        }

        public void DisableRemove()
        {
            RemoveButton.IsEnabled = false;
        }

        internal static UIFilterSet CreateFilterSet(List<CustomItem> customItems, StackPanel panel)
        {
            // A null element list empties the cache first, so earlier sets drop out of it before
            // the new one is added.
            if (customItems == null)
            {
                if (ControlCache.Count != 0)
                    ControlCache.Clear();
            }

            SelectedCustomItems = customItems;
            var control = new UIFilterSet(customItems, panel);
            ControlCache.Add(control);
            var index = panel.Children.Add(control);

            // Every set becomes removable unless it is the only one; after a second set is added,
            // for example, both can be removed.
            ControlCache.ForEach(i => i.EnableRemove());

            if (ControlCache.Count == 1) ControlCache[0].DisableRemove();

            return control;
        }

        /// <summary>
        /// Keeps only the first set and reuses it for the first saved set, creates one more set per
        /// remaining saved set, then restores rows for every cached set. Requires at least one set
        /// already in the cache and the panel.
        /// </summary>
        internal static void RestoreFilterSets(List<CustomItem> customItems, StackPanel panel, List<FilterSet> sets)
        {
            ClearConditionRows(panel);

            if (sets.Count > 0)
            {
                var toSet = sets[0];
                ControlCache[0].LogicalConditionComboBox.SelectedIndex = (int)toSet.LogicalCondition;
                ControlCache[0]._filterSet.FilterConditions = toSet.FilterConditions;
            
                foreach (var set in sets.Skip(1))
                {
                    var control = CreateFilterSet(customItems, panel);
                    control.LogicalConditionComboBox.SelectedIndex = (int)set.LogicalCondition;
                    control._filterSet.FilterConditions = set.FilterConditions;
                }

                foreach (var filterSet in ControlCache)
                    UICondition.RestoreConditions(SelectedCustomItems, filterSet.ConditionPanel, filterSet._filterSet.FilterConditions);
            }
        }

        /// <summary>
        /// Sets with no rows, or whose rows all have FilterType None, are skipped, so only sets
        /// with a chosen parameter are returned.
        /// </summary>
        internal static List<FilterSet> GetFilterSets()
        {
            var filterSets = new List<FilterSet>();

            // Szűrési szabályokon végigiterálva beállítunk minden értéket a Filter model-be
            foreach (UIFilterSet set in _parentControl.Children)
            {
                FilterSet filter = set._filterSet;

                // Rebuilt from the rows on each call, so the returned models reflect the current
                // screen.
                filter.FilterConditions.Clear();
                foreach (UICondition condition in set.ConditionPanel.Children)
                {
                    filter.FilterConditions.Add(condition.CurrentCondition);
                }

                if (filter.FilterConditions.Count > 0)
                {
                    if (!filter.FilterConditions.All(i => i.FilterParam.FilterType == FilterTypes.None))
                        filterSets.Add(filter);
                }
            }

            return filterSets;
        }

        private void btnAddSet_Click(object sender, RoutedEventArgs e)
        {
            var control = CreateFilterSet(SelectedCustomItems, _parentControl);
        }

        private void remove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _parentControl.Children.Remove(this);
                // The cache is updated along with the panel so that ControlCache indexes keep
                // matching the panel children.
                bool isRemoved = ControlCache.Remove(this);

                // amenn csak egy sor marad aminek nem engedélyezett a törlés, akkor mentesítjük azt a sort.
                if (ControlCache.Count == 1)
                {
                    ControlCache[0].DisableRemove();
                }
            }
            catch (Exception ex)
            {
                CustomExceptionManager.TaskDialogShow(LangDictShared.Error, ex, "Y:\\AlneNex.Deploy\\AlneNex.One.9dfc264d-94cc-4bcc-a6c2-3ed0977a2c3c\\src\\AlneNex.One\\OneFilter\\OneFilter\\UI\\Controls\\UIFilterSet.xaml.cs", "remove_Click");
            }
        }

        /// <summary>
        /// Walks backwards so removals do not shift indexes still to be visited, and assumes
        /// ControlCache order matches panel.Children. The first set stays, with its rows cleared.
        /// </summary>
        internal static void ClearConditionRows(StackPanel panel)
        {
            for (var i = panel.Children.Count - 1; i >= 0; i--)
            {
                ControlCache[i]._filterSet.IsExpanded = false;
                UICondition.ClearControls(ControlCache[i].ConditionPanel);
                if (i != 0)
                {
                    panel.Children.RemoveAt(i);
                    ControlCache.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Hands the newly chosen elements to the rows added from now on (the rows already shown
        /// were refreshed by UICondition.UpdateParameterList).
        /// </summary>
        internal static void UpdateCalculatedPropertyAtAll(List<CustomItem> customItems)
        {
            SelectedCustomItems = customItems;
        }

        /// <summary>
        /// Forgets all sets, the shared rows cache in UICondition and the parent panel.
        /// </summary>
        internal static void Reset()
        {
            ControlCache.Clear();
            UICondition.ClearCache();
            _parentControl = null;
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).GetViewModel().InitializeViewModel();
            this.NotifyLoaded();
        }

        #endregion
    }
}

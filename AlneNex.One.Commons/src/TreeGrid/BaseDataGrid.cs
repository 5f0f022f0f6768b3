/*
 * Keeps a two-way bindable list of selected rows on a WPF DataGrid, since the built-in
 * SelectedItems cannot be bound. Selection changes made in the grid point SelectedItemsList back
 * at the live SelectedItems collection, and a list assigned from outside is copied into the
 * selection by UpdateSelectedItems. Every write the grid makes itself runs inside RunFromCode,
 * which sets _fromCode so the property callback can tell those writes apart from outside
 * assignments. The grid also reuses the standard DataGrid style and gives each row its own
 * alternation index.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.Commons.TreeGrid
{
    public class BaseDataGrid : DataGrid
    {
        /// <summary>
        /// Guard flag that is true only while RunFromCode runs an action; the SelectedItemsList
        /// callback ignores changes made while it is set.
        /// </summary>
        protected bool _fromCode;


        /// <summary>
        /// Registers SelectedItemsList with a null default, PropertyChanged as the default update
        /// trigger and a parent re-arrange on change. It also points the default style key at
        /// DataGrid, so the grid draws with the standard DataGrid theme.
        /// </summary>
        static BaseDataGrid()
        {
            var property = nameof(SelectedItemsList);
            var type = typeof(IList);
            var ownType = typeof(BaseDataGrid);
            var metadata = new FrameworkPropertyMetadata(null, SelectedItemsListCallback);
            metadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            metadata.AffectsParentArrange = true;
            SelectedItemsListProperty = DependencyProperty.Register(property, type, ownType, metadata);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BaseDataGrid),new FrameworkPropertyMetadata(typeof(DataGrid)));
        }

        public BaseDataGrid()
        {
            // Starts the property out referencing the grid's live SelectedItems collection, so a
            // binding sees selection changes without a new list being built.
            SelectedItemsList = SelectedItems;
        }

        public override void OnApplyTemplate()
        {
            // Implicit styles match the exact type, so without this a style keyed on DataGrid
            // would not reach this subclass; an explicitly set Style is left alone.
            if (Style==null)
            {
                SetResourceReference(StyleProperty, typeof(DataGrid));
            }
            base.OnApplyTemplate();
            // Gives every row a distinct alternation index, using the current item count, which
            // OnItemsChanged keeps up to date; for example, 5 items give AlternationCount 5 and
            // indexes 0 to 4.
            SetCurrentValue(AlternationCountProperty, Items.Count);
        }
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            SetCurrentValue(AlternationCountProperty, Items.Count);
        }
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // When automation listeners exist, the grid's automation peer is made if it is not yet,
            // so the base handling raises the selection events through it; a grid always gets a
            // peer, so the base handling and the SelectedItemsList refresh still run.
            if (AutomationPeer.ListenerExists(AutomationEvents.SelectionItemPatternOnElementSelected) ||
                AutomationPeer.ListenerExists(AutomationEvents.SelectionItemPatternOnElementAddedToSelection) ||
                AutomationPeer.ListenerExists(AutomationEvents.SelectionItemPatternOnElementRemovedFromSelection))
            {
                if (UIElementAutomationPeer.CreatePeerForElement(this) == null)
                {
                    return;
                }
            }
            base.OnSelectionChanged(e);
            RunFromCode(UpdateSelectedItemsList);
        }
        public IList SelectedItemsList
        {
            get { return (IList)GetValue(SelectedItemsListProperty); }
            set { SetValue(SelectedItemsListProperty, value); }
        }


        public static readonly DependencyProperty SelectedItemsListProperty;
        /// <summary>
        /// Acts only on outside assignments (_fromCode is false) whose new value differs from the
        /// previous one. A list is pushed into the grid's selection, and a null or non-list value is
        /// replaced by writing the current value back.
        /// </summary>
        private static void SelectedItemsListCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var baseDataGrid = d as BaseDataGrid;
            if (baseDataGrid != null && e.OldValue != e.NewValue && !baseDataGrid._fromCode)
            {
                
                var selItems = e.NewValue as IList;
                if (selItems != null)
                {
                    baseDataGrid.UpdateSelectedItems(selItems);
                }
                else
                {
                    baseDataGrid.SelectedItemsList = baseDataGrid.SelectedItemsList;
                }
            }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // A new source resets the selection, so the property is pointed back at SelectedItems
            // under the guard to keep the callback from re-entering.
            RunFromCode(()=>SelectedItemsList = SelectedItems);
        }
        /// <summary>
        /// Replaces the grid's selection with the items of newItems. The Clear and Add calls raise
        /// selection changes, and their handler points SelectedItemsList back at SelectedItems.
        /// </summary>
        public void UpdateSelectedItems(IList newItems)
        {
            RunFromCode(()=>
            {
                SelectedItemsList = newItems;
                SelectedItems.Clear();
                if (newItems.Count <= 0) return;
                foreach (var item in newItems)
                {
                    SelectedItems.Add(item);
                }
            });
        }

        private void RunFromCode(Action action)
        {
            // The previous value is restored instead of false, so a nested RunFromCode does not
            // clear the flag while an outer call is still running.
            bool oldFromCode = _fromCode;
            try
            {
                _fromCode = true;
                action();
            }
            finally
            {
                _fromCode = oldFromCode;
            }
        }

        protected void ManipulateSelectedItems(System.Action action)
        {
            if (CheckAccess())
            {
                BeginInit();
                try
                {
                    action();
                }
                catch (Exception)
                {
                    //do not stop the app
                }
                finally
                {
                    EndInit();
                }
            }

        }

        private void UpdateSelectedItemsList()
        {
            SelectedItemsList = SelectedItems;
        }
    }
}

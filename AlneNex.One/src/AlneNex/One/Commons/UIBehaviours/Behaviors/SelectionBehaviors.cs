/*
 * Keeps a view-model list in step with the rows selected in a DataGrid or ListBox: the selection
 * is written to SelectedItems (a List<T> of the selected items of type T), and a list set from the
 * view model selects those items in the control. Subclasses close T for one row type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace AlneNex.One.UIBehaviours.Behaviors
{
    public abstract class SelectionBehaviorBase<TControl, T> : Behavior<TControl> where TControl : Selector
    {
        private bool _updating;

        protected abstract IList ControlSelectedItems { get; }

        protected static DependencyProperty RegisterSelectedItems(System.Type owner) =>
            DependencyProperty.Register("SelectedItems", typeof(IList<T>), owner,
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemsChanged));

        protected abstract DependencyProperty SelectedItemsDependencyProperty { get; }

        public IList<T> SelectedItems
        {
            get => (IList<T>)GetValue(SelectedItemsDependencyProperty);
            set => SetValue(SelectedItemsDependencyProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectionChanged += OnControlSelectionChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SelectionChanged -= OnControlSelectionChanged;
            base.OnDetaching();
        }

        private void OnControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_updating) return;
            _updating = true;
            try
            {
                SelectedItems = ControlSelectedItems.OfType<T>().ToList();
            }
            finally
            {
                _updating = false;
            }
        }

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (SelectionBehaviorBase<TControl, T>)d;
            if (behavior._updating || behavior.AssociatedObject == null) return;
            behavior._updating = true;
            try
            {
                var selected = behavior.ControlSelectedItems;
                selected.Clear();
                if (e.NewValue is IEnumerable<T> items)
                {
                    foreach (var item in items) selected.Add(item);
                }
            }
            finally
            {
                behavior._updating = false;
            }
        }
    }

    public class DataGridSelectionBehavior<T> : SelectionBehaviorBase<DataGrid, T>
    {
        public static readonly DependencyProperty SelectedItemsProperty = RegisterSelectedItems(typeof(DataGridSelectionBehavior<T>));

        protected override DependencyProperty SelectedItemsDependencyProperty => SelectedItemsProperty;

        protected override IList ControlSelectedItems => AssociatedObject.SelectedItems;
    }

    public class ListBoxSelectionBehavior<T> : SelectionBehaviorBase<ListBox, T>
    {
        public static readonly DependencyProperty SelectedItemsProperty = RegisterSelectedItems(typeof(ListBoxSelectionBehavior<T>));

        protected override DependencyProperty SelectedItemsDependencyProperty => SelectedItemsProperty;

        protected override IList ControlSelectedItems => AssociatedObject.SelectedItems;
    }
}

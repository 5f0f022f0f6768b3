/*
 * A tree view whose items can be picked several at a time (Ctrl adds or removes an item, a plain
 * click picks one), exposing them as SelectedItems. Only the nested-instances view uses it,
 * under the namespace its XAML names.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AlneNex.One.Commons.UI.UserControls
{
    public class MultiSelectTreeView : TreeView
    {
        private readonly ObservableCollection<object> _selectedItems = new ObservableCollection<object>();

        public IList SelectedItems => _selectedItems;

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            var source = e.OriginalSource as System.Windows.DependencyObject;
            while (source != null && source is not TreeViewItem)
            {
                source = VisualTreeHelper.GetParent(source);
            }
            if (source is not TreeViewItem item)
            {
                return;
            }
            var data = ItemContainerGenerator.ItemFromContainer(item);
            if (data == System.Windows.DependencyProperty.UnsetValue)
            {
                data = item.DataContext;
            }
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (!_selectedItems.Remove(data))
                {
                    _selectedItems.Add(data);
                }
            }
            else
            {
                _selectedItems.Clear();
                _selectedItems.Add(data);
            }
        }
    }
}

/*
 * Decides whether a tree item should be styled as the last visible entry of its parent. It returns
 * true when the item is the final container, or when every sibling after it is a DriveFiles whose
 * Visibility is Collapsed.
 */
using AlneNex.One.Commons.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Support;

internal class LastItemConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value is not TreeViewItem item) return false;

        var itemsControl = ItemsControl.ItemsControlFromItemContainer(item);

        try
        {
            // Ensure we're not evaluating indexes out of bounds
            if (itemsControl.Items.Count - 1 > 0)
            {
                int itemIndex = itemsControl.ItemContainerGenerator.IndexFromContainer(item);

                List<DriveFiles> items = new List<DriveFiles>();

                // Capture the items that follow this one
                for (int i = itemIndex + 1; i < itemsControl.Items.Count; i++)
                {
                    var treeItem = itemsControl.Items[i] as DriveFiles;

                    items.Add(treeItem);
                }

                // With three items, this one at index 0 and items 1 and 2 collapsed, All returns
                // true; for the final item the list is empty, so All is also true.
                if (items.All(a => a.Visibility == Visibility.Collapsed))
                {
                    return true;
                }
            }
        }
        catch
        {

        }

        // Reached when a later sibling is visible or the scan throws, for example on a sibling
        // that is not a DriveFiles; then only the true last position counts.
        return itemsControl.ItemContainerGenerator.IndexFromContainer(item) == itemsControl.Items.Count - 1;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        return false;
    }
}

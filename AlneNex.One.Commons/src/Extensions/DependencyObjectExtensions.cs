/*
 * Finds the first descendant of a given type in a WPF visual tree, returning null for a null start
 * or when nothing matches.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;

namespace AlneNex.One.Commons.Extensions
{
    public static class DependencyObjectExtensions
    {
        public static T FindVisualChild<T>(this DependencyObject depObj)
            where T : DependencyObject
        {
            if (depObj == null) return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);
                // Depth-first: a child's whole subtree is searched before its next sibling, so a
                // match under an earlier child wins over a later, shallower one.
                var result = (child as T) ?? FindVisualChild<T>(child);
                if (result != null) return result;
            }
            return null;
        }
    }
}

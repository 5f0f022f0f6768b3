/*
 * Provides the value converters that draw tree-grid connector lines, as shared instances created
 * lazily. One converter decides whether an item's own vertical line continues below it. The other
 * gives, for each ancestor depth, whether a line runs past the item at that depth. Both treat an
 * item as last when it is the last visible item among its siblings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.Commons.TreeGrid {
    public class TreeGridConverters
    {
        private static  IsLastChildVisibilityConverter _isLastChild;
        private static  ParentsVisibilityListConverter _parentsAreLastChildList;


        public static IsLastChildVisibilityConverter IsLastChild => _isLastChild ??= new IsLastChildVisibilityConverter();

        public static ParentsVisibilityListConverter ParentsAreLastChildList => _parentsAreLastChildList ??= new ParentsVisibilityListConverter();

        public class IsLastChildVisibilityConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                var item = (value as ITreeItem);
                if (item != null)
                {
                    // The last visible sibling gets Hidden, so its connector stops at the item
                    // instead of running on down.
                    return item.IsLastVisibleChild() ? Visibility.Hidden : Visibility.Visible;
                }
                return Visibility.Visible;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Builds one Visibility per ancestor, ordered from the root down. For example, an item
        /// under P under root G yields [entry for G, entry for P], and an entry is Hidden when that
        /// ancestor is its parent's last visible child. A non-tree value gives an empty list.
        /// </summary>
        public class ParentsVisibilityListConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                var list = new List<Visibility>();
                var item = (value as ITreeItem);
                if (item != null)
                {
                    var parent = item.Parent;
                    while (parent != null)
                    {
                        list.Add(parent.IsLastVisibleChild() ? Visibility.Hidden : Visibility.Visible);
                        parent = parent.Parent;
                    }
                    // The walk goes from the parent up to the root, so the list is reversed to put
                    // the root's column first.
                    list.Reverse();
                }
                return list;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}

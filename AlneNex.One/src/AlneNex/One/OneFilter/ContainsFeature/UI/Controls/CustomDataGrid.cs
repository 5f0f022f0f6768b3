/*
 * Extends the WPF DataGrid with a HiddenColumns dependency property. Each time a new list of
 * header strings is assigned, every column whose string header is in that list is collapsed, and
 * every other column is made visible again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.OneFilter.ContainsFeature.UI.Controls
{
    public class CustomDataGrid : DataGrid
    {
        public static readonly DependencyProperty HiddenColumnsProperty = DependencyProperty.Register(
            nameof(HiddenColumns), typeof(IEnumerable<string>), typeof(CustomDataGrid), new PropertyMetadata(default(IEnumerable<string>), HiddenColumnsChanged));
        public CustomDataGrid()
        {
        }
        public IEnumerable<string> HiddenColumns
        {
            get { return (IEnumerable<string>) GetValue(HiddenColumnsProperty); }
            set { SetValue(HiddenColumnsProperty, value); }
        }

        private static void HiddenColumnsChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var dg = sender as DataGrid;
            // The reference comparison means that changing the same collection in place does not
            // re-run this loop, so a fresh list must be assigned to refresh visibility.
            if (dg is null || args.OldValue == args.NewValue) return;
            var hiddenCols = args.NewValue as IEnumerable<string>;
            foreach (var column in dg.Columns)
            {
                var headerContent = column.Header as string;
                if (headerContent is not null)
                {
                    if (hiddenCols.Contains(headerContent))
                    {
                        column.Visibility = Visibility.Collapsed;
                        continue;
                    }
                }
                // Columns whose header is not a string, such as templated headers, fall through to
                // here and are always shown.
                column.Visibility = Visibility.Visible;
            }
        }
    }
}

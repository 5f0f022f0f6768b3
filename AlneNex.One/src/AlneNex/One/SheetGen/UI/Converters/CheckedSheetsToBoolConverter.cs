/*
 * Yields true when at least one item in the bound collection is marked. Only a List of SheetInfo
 * or an ObservableCollection of ViewManagerView is inspected; null and any other value give false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace AlneNex.One.SheetGen.UI.Converters
{

    public class CheckedSheetsToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return false;

            if (value is List<SheetInfo> sheets)
                return sheets.Any(a => a.Selected);

            if (value is System.Collections.ObjectModel.ObservableCollection<ViewManagerView> views)
                return views.Any(a => a.IsChecked);

            return false;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }
    }

}

/*
 * Converts a bound string to Visibility: null, empty or non-string values give Collapsed, and
 * anything else, even whitespace, gives Visible. ConvertBack throws NotSupportedException, so it
 * suits one-way bindings only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace AlneNex.Licensing.UI.Converters
{
    public class StringNullOrEmptyToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

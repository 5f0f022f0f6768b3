/*
 * Converts a bound bool to Visibility: true gives Visible, while false or null gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.SheetLink.Converters
{
    public class BoolVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Unboxing means a non-null value that is not a bool throws InvalidCastException
                // here rather than falling through to Collapsed.
                bool visible = (bool)value;
                if (visible)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
        CultureInfo culture)
        {
            return value;
        }

        #endregion
    }
}

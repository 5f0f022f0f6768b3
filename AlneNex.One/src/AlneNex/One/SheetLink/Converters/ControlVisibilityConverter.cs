/*
 * Maps an integer binding to Visibility around the value 5, and the converter parameter flips the
 * sense. Without a parameter, 5 collapses the control and any other value shows it; with any
 * parameter, only 5 shows it. A null value always gives Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.SheetLink.Converters
{
    public class ControlVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The bound value must be a boxed int, because a long or string throws on this
                // unboxing.
                int scale = (int)value;
                // Only whether a parameter is present matters; its content is never read, so "0"
                // and "1" behave the same.
                if (parameter == null)
                {
                    if (scale != 5)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
                else
                {
                    if (scale == 5)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }
            return Visibility.Visible;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}

/*
 * Turns an integer into a border thickness for bindings. The value 5 gives a one-unit bottom
 * border; any other integer, or a value that is not an integer, gives no border.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.UI.Converters
{
    public class IntToBorderThicknessConverter : IValueConverter
    {
        public IntToBorderThicknessConverter()
        { }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                int thickness = (int)value;
                if (thickness == 5)
                    return new Thickness(0, 0, 0, 1);
            }
            return new Thickness(0, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported, so bindings that use this converter must not write
            // values back.
            throw new NotSupportedException();
        }
    }
}

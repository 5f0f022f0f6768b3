/*
 * Two-way WPF converter for a radio button that stands for one enum value: checked when the bound
 * value equals the converter parameter, and checking it sets that value; unchecking sets nothing.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace AlneNex.One.OneParameter.UI.Converters;

public class EnumToBool : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Equals(value, parameter);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is true ? parameter : Binding.DoNothing;
    }
}

/*
 * Converts an integer weight code into a WPF font weight for one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.QuickViews.UI.Converters;

public class FontWeightConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not null)
        {
            var fontWeight = (int)value;
            // The value must be a boxed int; 3 gives Black, and any other number, such as 2, gives
            // Normal.
            return fontWeight == 3 ? FontWeights.Black : FontWeights.Normal;
        }
        return FontWeights.Normal;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }
}

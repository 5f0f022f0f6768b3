/*
 * Turns a boolean binding value into a font weight for WPF: true gives bold, false or null gives
 * regular. Writing a value back from the target is ignored.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.OneFilter.ContainsFeature
{
    public class BoolToFontWeightConverter : IValueConverter
    {
        public BoolToFontWeightConverter() { }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A value that is not null and not a bool throws InvalidCastException at this
                // cast.
                return (bool)value ? FontWeights.Bold : FontWeights.Regular;
            }
            return FontWeights.Regular;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}

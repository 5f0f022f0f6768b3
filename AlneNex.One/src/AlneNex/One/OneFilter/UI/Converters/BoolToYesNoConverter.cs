/*
 * Turns a bool binding value into ALang.OZ_YES or ALang.OZ_NO for one-way display; it never
 * converts back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace AlneNex.One.OneFilter.UI.Converters
{
    public class BoolToYesNoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or non-bool input yields Binding.DoNothing, so the target keeps its current
            // text.
            if (value is not bool b)
                return Binding.DoNothing;

            return b ? ALang.OZ_YES : ALang.OZ_NO;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}

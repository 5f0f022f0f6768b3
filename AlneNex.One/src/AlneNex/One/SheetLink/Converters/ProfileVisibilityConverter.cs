/*
 * Shows the target only when the bound integer equals the number in the converter parameter, and
 * otherwise sets it to Hidden, which keeps its layout space. A null value always gives Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.SheetLink.Converters
{
    public class ProfileVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                int scale = (int)value;
                var pram = -1;
                if (parameter != null)
                {
                    // A failed parse sets pram to 0, not -1: with parameter "abc" a value of 0
                    // shows. With no parameter pram stays -1. A parameter that is not a string
                    // throws on the cast.
                    Int32.TryParse((string)parameter, out pram);
                }
                if (scale != pram)
                {
                    return Visibility.Hidden;
                }
            }
            return Visibility.Visible; ;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return parameter;
        }
    }
}

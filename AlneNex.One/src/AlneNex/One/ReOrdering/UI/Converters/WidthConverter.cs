/*
 * Shrinks a bound double width by a fixed 23.0; for example, 200.0 becomes 177.0.
 */
using System;
using AlneNex.One.ReOrdering.Core;
using System.Globalization;
using System.Windows.Data;

namespace AlneNex.One.ReOrdering.UI.Converters
{
    [ValueConversion(typeof(bool), typeof(double))]
    public class WidthConverter : IValueConverter
    {
        public WidthConverter() 
        { }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A value that is not a boxed double, such as null or an int, fails the cast; the
                // error is logged, and Binding.DoNothing leaves the target unchanged.
                return (double)value - 23.0;
            }
            catch (Exception e)
            {
                ReOrderingManager.Logger.Error(e);
            }
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}

/*
 * Multi-binding converters that combine boolean inputs with AND or OR. Each input is cast to bool.
 * On an empty input array AND gives true and OR gives false, as All and Any do.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace AlneNex.One.SheetGen.UI.Converters
{

    public class BooleanAndConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return values.All(a => (bool)a);
        }
        /// <summary>
        /// Returning null means values are never converted back to the sources.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    public class BooleanOrConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return values.Any(a => (bool)a);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

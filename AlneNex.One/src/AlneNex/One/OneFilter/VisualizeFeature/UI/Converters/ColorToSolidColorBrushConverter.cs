/*
 * One-way converter that wraps a WPF Color in a new SolidColorBrush. A null value passes through
 * as null, any other type throws, and ConvertBack is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Converters
{
    public class ColorToSolidColorBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            if (value is Color color)
            {
                // A new brush is created on every call, with no caching.
                return new SolidColorBrush(color);
            }
            else
            {
                throw new Exception($"Unsupported type [{value.GetType()}]");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

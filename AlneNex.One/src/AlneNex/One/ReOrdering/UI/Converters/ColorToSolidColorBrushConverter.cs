/*
 * Wraps a Color in a new SolidColorBrush on every conversion, so a bound Color property can drive
 * a brush property; nothing is written back.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using AlneNex.One.ReOrdering.UI.Base;

namespace AlneNex.One.ReOrdering.UI.Converters
{
    public class ColorToSolidColorBrushConverter : BaseValueConverter<ColorToSolidColorBrushConverter>
    {
        public ColorToSolidColorBrushConverter()
            : base()
        { }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes through as null, and any other type that is not a Color throws an
            // InvalidOperationException naming that type.
            if (value is null)
            {
                return null;
            }

            if (value is System.Windows.Media.Color color)
            {
                return new SolidColorBrush(color);
            }
            throw new InvalidOperationException($"Unsupported type [{value.GetType().Name}]");
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => System.Windows.Data.Binding.DoNothing;
    }
}

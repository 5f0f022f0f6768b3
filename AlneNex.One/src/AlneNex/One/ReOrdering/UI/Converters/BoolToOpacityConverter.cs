/*
 * Maps a bool to opacity: true stays fully opaque at 1.0, while false, null or any non-bool value
 * dims to 0.5. Converting back leaves the source untouched.
 */
using System;
using System.Globalization;
using AlneNex.One.ReOrdering.UI.Base;

namespace AlneNex.One.ReOrdering.UI.Converters
{
    public class BoolToOpacityConverter : BaseValueConverter<BoolToOpacityConverter>
    {
        public BoolToOpacityConverter()
            : base()
        { }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool and var boolValue)
            {
                return boolValue ? 1.0 : 0.5;
            }
            return 0.5;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => System.Windows.Data.Binding.DoNothing;
    }
}

/*
 * Builds tooltip text by prefixing a string value with a fixed label. Non-string or null input
 * gives an empty string, and converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace AlneNex.One.Commons.UI.Windows.Converters;

public class StringToTooltipConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value is string text)
        {
            return "Family Type | " + text;
        }

        return "";
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

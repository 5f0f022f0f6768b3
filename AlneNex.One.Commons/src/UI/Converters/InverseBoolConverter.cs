/*
 * Inverts a boolean for display: non-null values go through System.Convert.ToBoolean and are
 * negated, null gives false, and ConvertBack returns Binding.DoNothing so edits never write back.
 */
using System;
using System.Windows.Data;

namespace AlneNex.One.Commons.UI.Converters
{ 
 public sealed class InverseBoolConverter : System.Windows.Data.IValueConverter
{
    public InverseBoolConverter()
    {
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value != null)
        {
            return System.Convert.ToBoolean(value) == false;
        }
        return false;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        return Binding.DoNothing;
    }
}
}

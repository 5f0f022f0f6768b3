/*
 * One-way converter that shows null, or the literal text "null", as an empty string and passes any
 * other value through. Edits in the target are never written back.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.SheetGen.UI.Converters
{

    public sealed class NullTextToEmptyTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return  value == null || ((string)value).Equals("null") ? "": value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}

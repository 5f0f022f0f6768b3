/*
 * Turns a bound flag into an orange or dark grey brush, one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace AlneNex.One.UnitTextBox.UI.Converters
{
    public class BoolToBrushConverter : IValueConverter
    {
        // Define your brushes here
        private static readonly SolidColorBrush darkGreyBrush = new(Color.FromRgb(169, 169, 169));
        private static readonly SolidColorBrush orangeBrush = new(Color.FromRgb(255, 170, 0));

        /// <summary>
        /// Anything that is not true, including null and non-bool values, gives dark grey. The two
        /// brushes are static and shared by every binding.
        /// </summary>
        public object Convert(object? value, Type targetType, 
            object parameter, CultureInfo culture)
        {
            if (value is not bool boolValue) return darkGreyBrush;
            return boolValue ? orangeBrush : darkGreyBrush;
        }

        public object ConvertBack(object? value, Type targetType, 
            object parameter, CultureInfo culture) =>
            Binding.DoNothing;
    }
}

using System;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.Licensing.UI.Converters
{
    /// <summary>
    /// Defines the <see cref="StringNullOrEmptyToVisibilityConverter" />
    /// </summary>
    public class StringNullOrEmptyToVisibilityConverter : IValueConverter
    {
        public StringNullOrEmptyToVisibilityConverter()
        {
        }
               /// <summary>
               /// The Convert
               /// </summary>
               /// <param name="value">The value<see cref="object"/></param>
               /// <param name="targetType">The targetType<see cref="Type"/></param>
               /// <param name="parameter">The parameter<see cref="object"/></param>
               /// <param name="culture">The culture<see cref="Globalization.CultureInfo"/></param>
               /// <returns>The <see cref="object"/></returns>
               public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
               {
                   return string.IsNullOrEmpty(value as string) ? Visibility.Collapsed : Visibility.Visible;
               }

               /// <summary>
               /// The ConvertBack
               /// </summary>
               /// <param name="value">The value<see cref="object"/></param>
               /// <param name="targetType">The targetType<see cref="Type"/></param>
               /// <param name="parameter">The parameter<see cref="object"/></param>
               /// <param name="culture">The culture<see cref="Globalization.CultureInfo"/></param>
               /// <returns>The <see cref="object"/></returns>
               public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
               {
                   throw new NotSupportedException();
               }
    }
}

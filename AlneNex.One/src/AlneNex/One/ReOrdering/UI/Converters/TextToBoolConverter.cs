/*
 * Reports whether a bound value is non-empty text; converting back does nothing.
 */
using System;
using AlneNex.One.ReOrdering.Core;
using System.Globalization;
using System.Windows.Data;

namespace AlneNex.One.ReOrdering.UI.Converters
{
    public sealed class TextToBoolConverter : IValueConverter
    {
        public TextToBoolConverter()
            : base()
        { }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Null, a non-string value or the empty string all yield false, and only a string
                // with at least one character, even a single space, yields true.
                if (value is string valueStr)
                {
                    if (valueStr != String.Empty)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {               
                ReOrderingManager.Logger.Error(e);
            }
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}

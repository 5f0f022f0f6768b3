/*
 * Shows a bool as the translated yes or no text in the read-only Used column, and never converts
 * back.
 */
using AlneNex.One.ParaManager.UI.Converters.BaseValueConverter;
using System;
using System.Globalization;
using System.Windows.Data;
using Binding = System.Windows.Data.Binding;

namespace AlneNex.One.ParaManager.UI.Converters
{
    /// <summary>
    /// Class BoolToYesNoConverter
    /// </summary>
    public class BoolToYesNoConverter : BaseValueConverter<BoolToYesNoConverter>
    {
        public BoolToYesNoConverter()
        {
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value leaves the cell's current text unchanged.
            if (value == null) return Binding.DoNothing;

            if (!(bool) value)
                return App.language.NoTraducted;

            return App.language.YesTraducted;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}

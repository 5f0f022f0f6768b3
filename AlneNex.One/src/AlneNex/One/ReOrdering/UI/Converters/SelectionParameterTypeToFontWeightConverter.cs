/*
 * Renders ProjectInformation parameters in bold and every other CustomValueType in regular weight;
 * converting back leaves the source untouched.
 */
using System;
using AlneNex.One.ReOrdering.Core;
using System.Globalization;
using System.Windows;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using System.Windows.Data;

namespace AlneNex.One.ReOrdering.UI.Converters
{
    public class SelectionParameterTypeToFontWeightConverter : IValueConverter
    {
        public SelectionParameterTypeToFontWeightConverter() { }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The unboxing cast throws for null or for a value that is not a CustomValueType;
                // the exception is logged, and the fallback below gives Regular.
                if ((CustomValueType)value == CustomValueType.ProjectInformation)
                {
                    return FontWeights.Bold;
                }
                else
                {
                    return FontWeights.Regular;
                }
            }
            catch (Exception e)
            {
                ReOrderingManager.Logger.Error(e);
            }
            return FontWeights.Regular;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}

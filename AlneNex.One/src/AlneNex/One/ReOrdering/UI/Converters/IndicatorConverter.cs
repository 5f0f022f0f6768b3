/*
 * Multi-binding converter that picks an indicator color from two bools: the first says whether the
 * item is a member, the second whether the license is valid.
 */
using System;
using AlneNex.One.ReOrdering.Core;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace AlneNex.One.ReOrdering.UI.Converters
{
    public class IndicatorConverter : IMultiValueConverter
    {
        public IndicatorConverter() { }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // This default color stays when the first value is false, or when either value is
            // missing or not a bool, because the failed cast is logged and swallowed.
            Color color = (Color)(ColorConverter.ConvertFromString("#FFBFBFBF"));
            try
            {
                bool isMember = (bool)values[0];
                bool isLicenseValid = (bool)values[1];

                if (isMember)
                {
                    // A member gets one color with a valid license and another without.
                    color = isLicenseValid ? color = (Color)(ColorConverter.ConvertFromString("#9FDC7F")) : color = (Color)(ColorConverter.ConvertFromString("#FFECD861"));
                }
            }
            catch (Exception e)
            {
                ReOrderingManager.Logger.Error(e);
            }
            return color;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
